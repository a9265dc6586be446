/// <summary>
/// Pulses a sprite by growing its scale from 0.5 by 0.5 per second and snapping back at 1, about
/// once a second. The mesh alpha follows the x scale.
/// </summary>
public class MissionPointAnimation : BaseMonoBehaviour
{
	private RectMesh _rect;
	private void Awake()
	{
		this._rect = base.sprite.meshWrapper;
		base.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0f);
	}
	private void Update()
	{
		base.transform.localScale += new UnityEngine.Vector3(0.5f * UnityEngine.Time.deltaTime, 0.5f * UnityEngine.Time.deltaTime, 0f);
		if (base.transform.localScale.x >= 1f)
		{
			base.transform.localScale = new UnityEngine.Vector3(0.5f, 0.5f, 0f);
		}
		this._rect.Color = new UnityEngine.Color(1f, 1f, 1f, base.transform.localScale.x);
	}
}
