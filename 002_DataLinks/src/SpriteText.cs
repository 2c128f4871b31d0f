/*
 * Draws a string as a row of pooled child SpriteRenderers, one per character, with glyphs looked
 * up in SpriteTextData. Setting text clears the pool, lays characters out left to right with
 * wrapping at areaWidth over at most lineCount lines, then shifts them all for centre or right
 * alignment. The hidden charRenderer only serves as a template for colour and sorting.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteText : MonoBehaviour
{
	public SpriteTextData spriteTextData;
	
	protected bool assembled;
	
	protected string _text;

	public SpriteRenderer charRenderer;
	
	public Vector2 hopDistance;
	public float textTilt;
	public enum Alignment { left, centre, right }
	
	[HideInInspector]
	public Color textColor;

	public float areaWidth;
	public int lineCount;
	public Alignment alignment;

	protected int textLength;
	protected float workingX;
	protected float workingY;
	protected float currentLine;
	protected float startX;
	protected float startY;
	protected List<SpriteRenderer> textSprites;

	public string text
	{
		get { return _text; }
		set { SetText(value); }
	}

	void Awake()
	{
		AssembleSpriteText();
	}

	/// <summary>
	/// Runs once: earlier children are destroyed, and startY places the first line; lineCount 3
	/// with hop y 10 gives 5, so the lines sit at 5, -5 and -15.
	/// </summary>
	public void AssembleSpriteText()
	{
		if (!assembled)
		{
			assembled = true;

			textColor = charRenderer.color;
			textSprites = new List<SpriteRenderer>();

			// clear out any prefabs that were left behind incorrectly
			for (int i = 0; i < transform.childCount; i--, i++)
				{ DestroyImmediate(transform.GetChild(i).gameObject); }
			
			charRenderer.enabled = false;
			startX = 0;
			startY = (lineCount * hopDistance.y) / 2.0f - hopDistance.y;

			SetText(string.Empty);
		}
	}
	
	public void SetText(string usingText)
	{
		AssembleSpriteText();
		ClearText();
		_text = usingText;

		for (int i = 0; i < usingText.Length; i++)
			{ AddCharacter(usingText[i]); }
			
		// The last used slot is the pivot. Right alignment moves every character so that slot
		// lands at zero, and centre moves them by half of that, so a last x of 40 shifts all by
		// -40 or -20; its y shifts the same way.
		if (alignment != Alignment.left && textLength > 0)
		{
			float pivotX = textSprites[textLength - 1].transform.localPosition.x;
			float pivotY = textSprites[textLength - 1].transform.localPosition.y;

			if (alignment == Alignment.centre)
			{
				pivotX = pivotX / 2.0f;
				pivotY = pivotY / 2.0f;
			}		
			
			for (int i = 0; i < textSprites.Count; i++)
			{
				Vector3 posData = textSprites[i].transform.localPosition;

				posData.x = posData.x - pivotX;
				posData.y = posData.y - pivotY;

				textSprites[i].transform.localPosition = posData;
			}
		}
	}
	
	/// <summary>
	/// Renderers are hidden and kept for reuse, not destroyed.
	/// </summary>
	public void ClearText()
	{
		textLength = 0;
		
		workingX = 0;
		workingY = 0;
		currentLine = 0;

		if (textSprites != null)
		{
			for (int i = 0; i < textSprites.Count; i++)
			{
				textSprites[i].sprite = null;
				textSprites[i].enabled = false;
			}
		}
	}

	public void NextLine()
	{
		workingX = 0;
		workingY = 0;
		currentLine++;
	}

	public void AddCharacter(char c)
	{
		AssembleSpriteText();

		// Characters past the last line are dropped without taking a slot. A leading space, or a
		// character with no sprite, takes a slot but draws nothing and leaves the cursor where it
		// was.
		if (currentLine < lineCount)
		{
			// get/create a pooled text sprite
			SpriteRenderer textChar = null;
			
			if (textLength < textSprites.Count)
				{ textChar = textSprites[textLength]; }
			else
				{ textChar = AddSpriteRenderer(); }
			
			if (workingX == 0 && c == ' ')
			{
				textLength++;
				return;
			}
		
			Sprite item = spriteTextData.GetSprite(c);

			if (textChar != null && item != null)
			{
				float testLineWidth = workingX + item.rect.width;

				// Only non-space characters wrap: areaWidth 100, workingX 90 and a glyph 16 wide
				// gives 106 and a new line, while spaces may overhang the edge.
				if (testLineWidth > areaWidth && c != ' ')
				{
					NextLine();
					
					// Text past the last line is cut off.
					if (currentLine >= lineCount)
						{ return; }
				}

				textChar.sprite = item;
				textChar.enabled = true;
				textChar.transform.localPosition = new Vector3(startX + workingX, startY + workingY - currentLine * hopDistance.y, 0);
				textChar.color = textColor;

				// Tilt raises each character by textTilt per unit of advance; tilt 0.1 with width
				// 16 and hop 2 adds 1.8 to y.
				float charWidth = item.rect.width + hopDistance.x;
				workingX += charWidth;
				workingY += textTilt * charWidth;
			}
			
			textLength++;
		}
	}
	
	protected SpriteRenderer AddSpriteRenderer()
	{
		GameObject go = new GameObject("sprite" + textSprites.Count);
		Transform t = go.transform;
		t.parent = transform;
		t.localScale = Vector3.one;
		go.layer = gameObject.layer;

		SpriteRenderer newChar = go.AddComponent<SpriteRenderer>();
		textSprites.Add(newChar);
		newChar.enabled = false;
		newChar.sortingLayerID = charRenderer.sortingLayerID;
		newChar.sortingOrder = charRenderer.sortingOrder;

		return newChar;
	}
}
