/*
 * Darkens this object's material color slightly when it starts, lowering red, green and blue each
 * by a random amount between 0 and 0.2.
 */
using UnityEngine;

[System.Serializable]
public class RandomColor : MonoBehaviour {
	public virtual void Start() {
		Color color = renderer.material.color;
		color.r -= Random.RandomRange(0,0.2f);
		renderer.material.color = color;
		
		// Reads the color back so this change builds on the red change already written.
		color = renderer.material.color;
		color.g -= Random.RandomRange(0,0.2f);
		renderer.material.color = color;
		
		color = renderer.material.color;
		color.b -= Random.RandomRange(0,0.2f);
		renderer.material.color = color;
	}
}
