using UnityEngine;

public class rFeederThumbnail : MonoBehaviour // Class holding all references, NEVER define methods here
{
    public UISprite feederDefaultImage;
    public UITexture feederImage;
    public UITexture feederMask;
    public UISprite feederGlow;
}
