using System.Collections;
using UnityEngine;

/// <summary>
/// On the level's end point: fireworks once the skater is through.
/// </summary>
public class EndPointScript : MonoBehaviour
{
	public static EndPointScript Instance;

	public float _blastDelay = 1f;

	#region Unity lifecycle
	void Awake()
	{
		Instance = this;
	}
	#endregion

	#region Fireworks
	public IEnumerator waitforblast()
	{
		yield return new WaitForSeconds(_blastDelay);
		SoundManager.staticscript_soundMgr.FireWorks();
	}
	#endregion
}
