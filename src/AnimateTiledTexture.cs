/*
 * Plays a sprite-sheet animation. It scales the material's main texture down to one cell, then a
 * coroutine moves the texture offset to the next cell every 1/framesPerSecond seconds, wrapping
 * after rows*columns cells. Because sharedMaterial is used, every renderer sharing that material
 * changes too.
 */
using System.Collections;
using UnityEngine;

public class AnimateTiledTexture : MonoBehaviour
{
	private int index = 0;
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10f;
	
	void OnEnable() 
	{
		StartCoroutine(updateTiling());
		Vector2 size = new Vector2 (1f / columns, 1f / rows);
		GetComponent<Renderer>().sharedMaterial.SetTextureScale ("_MainTex", size);
	}
	
	private IEnumerator updateTiling()
	{
		while (true)
		{
			++index;
			if (index >= rows * columns)
				index = 0;
			
			// Split into x and y indexes
			Vector2 offset = new Vector2((float)index / columns - (index / columns), //x index
			                             (index / columns) / (float)rows); //y index	
			
			// With 2 columns and 2 rows, index 3 gives an x of 3/2 - 1 = 0.5 and a y of 1/2 = 0.5,
			// so the offset is (0.5, 0.5).
			GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);

			yield return new WaitForSeconds(1f / framesPerSecond);
		}
	}
}
