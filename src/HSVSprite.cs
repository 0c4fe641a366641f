/// <summary>
/// Plain sprite on HSVSpriteBase, with a fixed depth offset.
/// </summary>
public class HSVSprite : HSVSpriteBase
{
	public float offsetZ;

	public override void OnAwake() { }

	public override void OnRender(bool trueOrFalse) { }

	public override float OffsetZ()
	{
		return offsetZ;
	}
}
