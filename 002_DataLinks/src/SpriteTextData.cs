/*
 * Maps characters to sprites by pairing each character of a LineData's textLine with the sprite at
 * the same index, stopping at the shorter of the two. The map is built once on first use, so later
 * edits to lineDatas are not picked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteTextData : MonoBehaviour
{
	[System.Serializable]
	public class LineData
	{
		public string textLine;
		public Sprite[] textSprites;
	}

	public LineData[] lineDatas;

	private Dictionary<char, Sprite> textSpriteData;

	public Sprite GetSprite(char c)
	{
		if (textSpriteData == null)
			{ GetSpriteData(); }

		if (textSpriteData.ContainsKey(c))
			{ return textSpriteData[c]; }
		else
			{ return null; }
	}

	public Dictionary<char, Sprite> GetSpriteData()
	{
		if (textSpriteData != null)
			{ return textSpriteData; }

		textSpriteData = new Dictionary<char, Sprite>();

		for (int i = 0; i < lineDatas.Length; i++)
		{
			LineData lineData = lineDatas[i];

			for (int j = 0; j < lineData.textLine.Length && j < lineData.textSprites.Length; j++)
			{
				// On a duplicate character the first sprite is kept and a warning is logged.
				if (!textSpriteData.ContainsKey(lineData.textLine[j]))
					{ textSpriteData.Add(lineData.textLine[j], lineData.textSprites[j]); }
				else
					{ CoreDebug.LogWarning("Warning! Duplicate key (" + lineData.textLine[j] + ") found in SpriteTextData: " + gameObject.name); }
			}
		}

		return textSpriteData;
	}
}
