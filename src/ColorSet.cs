/*
 * Holds a fixed table of eight two-tone color pairs, keyed 0 to 7, that the static constructor
 * builds once before first use, and hands them out by key or at random. GetRandomColor draws only
 * keys 1 to 7. It skips the key it returned last and the player's current color Id, so two draws
 * in a row never give the same pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorSet
{
	/// <summary>
	/// Holds the Id of the last random pick. It starts at -1, which no key matches, so the first
	/// draw excludes nothing on this account.
	/// </summary>
	private static int _lastColor = -1;
	
	private static Dictionary<int, ColorSet> _colors;

	public int Id
	{
		get;
		set;
	}
	
	public Color Color1
	{
		get;
		set;
	}
	
	public Color Color2
	{
		get;
		set;
	}
	
	/// <summary>
	/// Uses the Dictionary indexer, which throws KeyNotFoundException for any key outside 0 to 7.
	/// </summary>
	public static ColorSet GetColor(int id)
	{
		return _colors[id];
	}
	
	public static ColorSet GetRandomColor()
	{
		int id = 0;
		
		while (true)
		{
			// Integer Random.Range excludes its upper bound, so id runs from 1 to 7. The loop
			// repeats until a draw passes both checks.
			id = Random.Range(1, 8);
			
			if (id != _lastColor)
			{
				if (id > 0 && id < 8 && id != Player.ColorId)
				{
					break;
				}
			}
		}
		
		_lastColor = _colors[id].Id;
		
		return _colors[id];
	}
	
	/// <summary>
	/// Scales a 0 to 255 channel value to Unity's 0 to 1 range; for example, 128 becomes about
	/// 0.502.
	/// </summary>
	private static float C(float v)
	{
		return v / 255f;
	}
	
	private static Color CreateColor(float r, float g, float b)
	{
		// The alpha channel is 255 / 255 = 1, so every color is fully opaque.
		return new Color(C(r), C(g), C(b), C(255f));
	}
	
	static ColorSet()
	{
		_lastColor = -1;
		
		_colors = new Dictionary<int, ColorSet>();
		
		_colors.Add(0, new ColorSet() 
			{ 
				Id = 1, 
				Color1 = CreateColor(0f, 0f, 0f), 
				Color2 = CreateColor(128f, 128f, 128f)
			});
		
		_colors.Add(1, new ColorSet() 
			{ 
				Id = 1, 
				Color1 = CreateColor(0f, 255f, 0f), 
				Color2 = CreateColor(0f, 179f, 0f)
			});
		
		_colors.Add(2, new ColorSet() 
			{ 
				Id = 2, 
				Color1 = CreateColor(0f, 255f, 255f), 
				Color2 = CreateColor(0f, 179f, 179f)
			});
		
		_colors.Add(3, new ColorSet() 
			{ 
				Id = 3, 
				Color1 = CreateColor(128f, 0f, 255f), 
				Color2 = CreateColor(90f, 0f, 179f)
			});
		
		_colors.Add(4, new ColorSet()
			{ 
				Id = 4, 
				Color1 = CreateColor(255f, 255f, 0f), 
				Color2 = CreateColor(179f, 179f, 0f)
			});
		
		_colors.Add(5, new ColorSet()
			{ 
				Id = 5,
				Color1 = CreateColor(255f, 128f, 0f), 
				Color2 = CreateColor(179f, 90f, 34f)
			});
		
		_colors.Add(6, new ColorSet()
			{ 
				Id = 6, 
				Color1 = CreateColor(255f, 0f, 0f), 
				Color2 = CreateColor(179f, 0f, 0f)
			});

		_colors.Add(7, new ColorSet()
			{ 
				Id = 7, 
				Color1 = CreateColor(255f, 0f, 255f), 
				Color2 = CreateColor(179f, 0f, 179f)
			});
	}
	
}
