// Stand-in for ex2D, the 2D sprite library: a sprite's scale and its picture from an atlas, kept as state.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Vector2 scale = new Vector2(1.0f, 1.0f);
	public exAtlas atlas;
	public int index;

	public void SetSprite(exAtlas atlas, int index)
	{
		this.atlas = atlas;
		this.index = index;
	}
}

public class exAtlas
{
	public string[] names;

	public int GetIndexByName(string name)
	{
		return System.Array.IndexOf(names, name);
	}
}
