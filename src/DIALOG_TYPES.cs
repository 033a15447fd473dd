/// <summary>
/// Kind of the dialog last pushed on cViewStack; an iso info view leaves the stack counted as empty.
/// </summary>
public enum DIALOG_TYPES
{
	NONE,
	ISO_INFO_VIEW
}
