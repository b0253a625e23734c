using UnityEngine;
using System.Collections;

// Its children are drawn for one frame so their shaders are ready; then it removes itself (SceneControl waits for that).
public class ShaderWarmUpSc : MonoBehaviour
{
	public IEnumerator WarmUp()
	{
		yield return null;
		Destroy(gameObject);
	}
}
