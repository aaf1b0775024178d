/*
 * Shows a GUITexture button whose pixel rectangle InitializeInterface scales; the mouse handlers
 * swap among the normal, over and click textures, while disabled freezes the texture and fails the
 * hit test. LoadTexture reads Interface/<language>/<path>/<name>/<name>, and reads the _Over and
 * _Click suffixes only when the matching flags are set.
 */
using UnityEngine;

// The button of every scene: a GUITexture with a normal, an over and a click texture, hit-tested in screen pixels.
[RequireComponent(typeof(GUITexture))]
public class Wars_MenuButtons : MonoBehaviour
{
	public Texture normal;
	public Texture mover;
	public Texture mclick;
	public bool overTexture;
	public bool clickTexture;
	public bool autoLoad;
	public bool disabled;
	public bool fixedexture;
	public string path;
	[HideInInspector]
	public int fingerId;

	public void InitializeInterface(float scaleRatios, Rect pixelInset, Wars_SceneElements owner, string language, bool autoLoad)
	{
		// Every inset value is scaled by one ratio: 100×50 at ratio 1.5 becomes 150×75.
		guiTexture.pixelInset = new Rect(pixelInset.x * scaleRatios, pixelInset.y * scaleRatios, pixelInset.width * scaleRatios, pixelInset.height * scaleRatios);
		if(autoLoad)
		{
			LoadTexture(language);
		}
	}

	public bool CheckMouseOver(Vector3 mousePos)
	{
		// mousePos must be in screen pixels, such as Input.mousePosition.
		return !disabled && guiTexture.GetScreenRect().Contains(mousePos);
	}

	public void LoadTexture(string language)
	{
		string folder = "Interface/" + language + "/" + path + "/" + gameObject.name + "/";
		normal = Resources.Load<Texture>(folder + gameObject.name);
		if(overTexture)
		{
			mover = Resources.Load<Texture>(folder + gameObject.name + "_Over");
		}
		if(clickTexture)
		{
			mclick = Resources.Load<Texture>(folder + gameObject.name + "_Click");
		}
		guiTexture.texture = normal;
	}

	public void UnloadTexture()
	{
		guiTexture.texture = null;
		Resources.UnloadAsset(normal);
		Resources.UnloadAsset(mover);
		Resources.UnloadAsset(mclick);
		normal = mover = mclick = null;
	}

	public void MouseClickEvent()
	{
		if(!disabled && clickTexture)
		{
			guiTexture.texture = mclick;
		}
	}

	public void MouseOverEvent()
	{
		// A click texture that is showing is not overwritten, so a held press keeps its look as
		// the pointer moves.
		if(!disabled && overTexture && guiTexture.texture != mclick)
		{
			guiTexture.texture = mover;
		}
	}

	public void MouseUpEvent()
	{
		if(!disabled)
		{
			guiTexture.texture = normal;
		}
	}

	public void ClearMouseEvent()
	{
		if(!disabled)
		{
			guiTexture.texture = normal;
		}
	}
}
