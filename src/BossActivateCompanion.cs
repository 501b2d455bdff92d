using UnityEngine;

/// <summary>
/// Copies the boss's health into bae.index every frame.
/// </summary>
public class BossActivateCompanion : MonoBehaviour {

	public BossActivateEnemies bae;

	private BossHealth bh;
	// Use this for initialization
	void Start () {
		bh = GetComponent<BossHealth>();
	}

	// Update is called once per frame
	void Update () {
		bae.index = bh.health;
	}
}
