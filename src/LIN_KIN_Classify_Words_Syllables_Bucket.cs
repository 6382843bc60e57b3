/*
 * Drop target for one syllable count. Set sizes its labels and collider from the grid cell, and
 * clicking it plays the count's audio through whichever syllable challenge is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LIN_KIN_Classify_Words_Syllables_Bucket : MonoBehaviour {
	
	public int value;
	public Text uiText;
	public Text uiTextSub;
	private BoxCollider2D m_boxCollider2D;
	private Image m_image;
	private Button m_button;
	private void Awake() {
		m_boxCollider2D=GetComponent<BoxCollider2D>();
		m_image=GetComponent<Image>();
		m_button=GetComponent<Button>();

		m_button.onClick.AddListener(OnBtn);
	}
	public void Set(int v,Sprite spr,Vector2 size){
		value=v;
		uiText.text=value.ToString();
		transform.name="bucket";
		// Font sizes follow the cell width. For example, a width of 300 gives a main font of 120
		// and a sub font of 33 (300/9 rounded).
		uiText.fontSize=Mathf.RoundToInt(size.x/2.5f);
		uiTextSub.fontSize=Mathf.RoundToInt(size.x/9f);
		m_image.sprite=spr;
		// The collider covers half the cell in each direction.
		m_boxCollider2D.size=size/2;

		// Uses the singular word only when the value is exactly 1.
		uiTextSub.text=(value==1?DataController.instance.GetTextWords("syllable"):DataController.instance.GetTextWords("syllables"));
	}
	/// <summary>
	/// Forwards the value to each of the three challenge singletons that is non-null, so more than
	/// one can respond.
	/// </summary>
	private void OnBtn(){
		if(Challenge_LIN_KIN_Classify_Words_Syllables_1.instance!=null){
			Challenge_LIN_KIN_Classify_Words_Syllables_1.instance.PlayBucketSound(value);
		}
		if(Challenge_LIN_VIS_Read_Words_F_1.instance!=null){
			Challenge_LIN_VIS_Read_Words_F_1.instance.PlayBucketSound(value);
		}
		if(Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance!=null){
			Challenge_LIN_VIS_Recognize_Words_Number_Syllables_1.instance.PlayBucketSound(value);
		}
	}
}
