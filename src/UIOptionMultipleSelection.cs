using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for answer options; the empty virtuals let callers drive image and text options through one
/// type.
/// </summary>
public class UIOptionMultipleSelection : MonoBehaviour
{
    /// <summary>
    /// Set by subclasses on touch and cleared by SetNormal in each subclass.
    /// </summary>
    public bool selected;
    public bool isCorrect;

    public virtual void Disable() { }
    public virtual void Enable() { }
    public virtual void SetNormal() { }
    public virtual void SetCorrect() { }
    public virtual void SetIncorrect() { }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
