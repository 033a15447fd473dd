/// <summary>
/// Concrete InfoCellData that adds nothing and relies on the base Init, which only sets the
/// message.
/// </summary>
public class BasicInfoCell : InfoCellData
{
    public BasicInfoCell()
    {

    }
}
