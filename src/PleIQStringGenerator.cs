using UnityEngine;

/// <summary>
/// Builds six-letter codes from A to Z using Unity's shared random generator.
/// </summary>
public class PleIQStringGenerator {

    /* Longitud del codigo */
    private static int numCharacters = 6;

    /* Caracteres del codigo */
	private static string CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    private static char[] myString;

    //Genera un codigo mediane la funcion "GetRandomLetter"
    public static string GenerateCodeID ()
	{
       
        // The static buffer is rebuilt on every call and then read back by GetString.
        myString = new char[numCharacters];

		for (int i = 0; i < numCharacters; i++)
		{
            char c = GetRandomLetter ();
            myString [i] = c;    
		}

        return (GetString());
	}

    //Convierte el array en un string
    private static string GetString() {
        string myString = "";

        foreach (char s in PleIQStringGenerator.myString)
        {
            myString += s.ToString();
        }

        return (myString);
    }

    //Devuelve una letra aleatoria al azar del string de caracteres 
    private static char GetRandomLetter()
	{
		// The upper bound of the int overload of Random.Range is exclusive, so every index lands
		// inside CHARACTERS.
		int i = Random.Range (0, CHARACTERS.Length);
		return (CHARACTERS [i]);
	}
}
