/*
 * Holds the fields of an open-book deep link as a serializable object. ProcessName splits the full
 * name into a first name and the remaining words.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class DeeplinkOpenbookHandler
{
    public string email;
    public string name;
    public string book;
    public string code;
    public string marker;
    public string child;

    public string firstName;
    public string lasttName;

    /// <summary>
    /// The first word goes to firstName and each later word is appended with a trailing space, so
    /// "Ana Maria Diaz" gives "Ana" and "Maria Diaz ". Calling it again appends to lasttName a
    /// second time.
    /// </summary>
    public void ProcessName()
    {
        string[] nameParts = name.Split(' ');

        for (int i = 0; i < nameParts.Length; i++)
        {
            if (i == 0) firstName = nameParts[i];
            else
            {
                lasttName += nameParts[i] + " ";
            }
        }
    }
}
