using DG.Tweening;

/// <summary>
/// An icon hovering over the town map (the gift icon, or an income or grown-crop notice over an
/// object): its sprite, the object it belongs to, if any, and its bobbing animation.
/// </summary>
public class mIsoIcon
{
	public enum IconType
	{
		Gift,
		Income,
		CropGrown
	}

	public IconType Type;
	public CCSprite IconSprite;
	public mIsoObjectExt Target;
	public Sequence AnimationSequence;

	public mIsoIcon (IconType type, CCSprite iconSprite, mIsoObjectExt target)
	{
		Type = type;
		IconSprite = iconSprite;
		Target = target;
	}
}
