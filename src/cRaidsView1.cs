/// <summary>
/// Empty singleton with no members, state or behavior.
/// </summary>
public class cRaidsView1 : Singleton<cRaidsView1> {

}
