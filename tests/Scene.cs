using UnityEngine;

// Looks up and places things in the example's running scene.
public static class Scene {

	public static GameObject Find (string name) { return Engine.objects.Find(o => o.name == name); }
	public static GameObject Player () { return GameObject.FindGameObjectWithTag("Player"); }
	public static bool Logged (string line) { return Engine.log.Contains(line); }
	public static T Get<T> (string name) where T : Component { return Find(name).GetComponent<T>(); }

	public static void Place (float x, float z) {
		Player().transform.position = new Vector3(x, 0, z);
		Program.Frames(1);
	}

	// Stands west of x, z and hits it with the left power.
	public static void Punch (float x, float z) {
		Place(x - 1.3f, z);
		Program.Aim(x + 5, z);
		Program.Hold("Mouse0", 1);
	}
}
