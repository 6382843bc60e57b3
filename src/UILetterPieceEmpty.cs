/*
 * Empty slot for a letter card; OnDrop reads its position and hides its background once filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILetterPieceEmpty : MonoBehaviour
{
    public Image backgroundPiece;
    [HideInInspector]
    public int position;

    public void SetColor(Color c)
    {
        backgroundPiece.color = c;
    }

    public void HideElements(){
        backgroundPiece.gameObject.SetActive(false);
    }
}
