/*
 * Option card for one SynonymOption: it shows the option's word, names its GameObject after the
 * option id so the challenge can find it, and forwards clicks to the correct or incorrect handler
 * according to the stored flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LIN_VIS_Recognize_Synonym_Opt : MonoBehaviour {
    public bool correct;
    public Text tx;

    Button m_button;
    Challenge_LIN_VIS_Recognize_Synonym_1.SynonymOption opt;
    
    public void Set(Challenge_LIN_VIS_Recognize_Synonym_1.SynonymOption option) {
        opt = option;
        m_button = GetComponent<Button>();
        m_button.onClick.AddListener(OnClick);

        tx.text = StringUtils.UCFirst(DataController.instance.GetTextNameCharacter(option.id));
        correct = option.correct;

        transform.name = option.id;
    }

    void OnClick() {
        if (correct) {
            Challenge_LIN_VIS_Recognize_Synonym_1.instance.OnTouchCorrectCard(opt);
        }else {
            Challenge_LIN_VIS_Recognize_Synonym_1.instance.OnTouchIncorrectCard(opt);
        }
    }
}
