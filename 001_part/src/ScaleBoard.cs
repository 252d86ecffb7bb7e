using UnityEngine;

public class ScaleBoard : MonoBehaviour {

	void Start() {
		
		// Compute min and max point
		Vector3 minPoint = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 maxPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Vector3 size = maxPoint - minPoint;
		Debug.Log("---");
		Debug.Log(minPoint);
		Debug.Log(maxPoint);
		Debug.Log("---");
		
		// Compute mesh size
		Mesh mesh = GetComponent<MeshFilter>().mesh;	
		Vector3 meshSize = mesh.bounds.size;
		Debug.Log(meshSize);
		Debug.Log("---");

		// Stretch the board to fill the screen
		transform.localScale = new Vector3(size.x / meshSize.x, size.z / meshSize.y, 1);
	}
}
