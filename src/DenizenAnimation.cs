/// <summary>
/// Animation clip names of one denizen type and whether the sprite is mirrored for each walking
/// direction (the art has only two directions drawn).
/// </summary>
public class DenizenAnimation
{
	public string animationClipIdle;
	public string animationClipMoveUpLeft;
	public string animationClipMoveDownLeft;
	public string animationClipMoveDownRight;
	public string animationClipMoveUpRight;

	public bool moveUpLeftFlipX;
	public bool moveDownLeftFlipX;
	public bool moveDownRightFlipX;
	public bool moveUpRightFlipX;

	public DenizenAnimation(string clipPrefix)
	{
		animationClipIdle = clipPrefix + "_Idle";
		animationClipMoveUpLeft = clipPrefix + "_WalkBack";
		animationClipMoveUpRight = clipPrefix + "_WalkBack";
		animationClipMoveDownLeft = clipPrefix + "_WalkFront";
		animationClipMoveDownRight = clipPrefix + "_WalkFront";
		moveUpLeftFlipX = false;
		moveUpRightFlipX = true;
		moveDownLeftFlipX = false;
		moveDownRightFlipX = true;
	}
}
