using System;

[System.Serializable]
public class PerCharacterKerning {
	public float Second;
	public string First = string.Empty;

	/// <summary>
	/// The character is stored as a string, so a serialized value may hold zero or several
	/// characters.
	/// </summary>
	public PerCharacterKerning(string character, float kerning){
		First = character;
		Second = kerning;
	}
        
        public PerCharacterKerning(char character, float kerning){
                First = string.Empty + character;
                Second = kerning;
        }


	/// <summary>
	/// Gets the character.
	/// </summary>
	/// <returns>The character.</returns>
	public char GetChar ()
	{
		// Only the first character is read; an empty First throws IndexOutOfRangeException here.
		return First [0];
	}

	/// <summary>
	/// Gets the kerning value.
	/// </summary>
	/// <returns>The kerning value.</returns>
	public float GetKerningValue ()
	{
                return Second;
	}
}
