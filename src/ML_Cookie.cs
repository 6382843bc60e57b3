/*
 * A draggable letter cookie. Init gives it the letter in random case, a random font and a random
 * spin. While held it follows the pointer, and on release below y -0.5 it reports a correct or
 * wrong drop to the Challenge_LIN_VIS_1_Monster_Letters_2 instance. A correct drop hides the
 * cookie, and every other release returns it to its spot.
 */
using UnityEngine;
using UnityEngine.UI;


public class ML_Cookie : MonoBehaviour 
{
	public TextMesh cookieText;

    private int rotationDirection;
    private float rotationSpeed;

	string cookieLetter;
	bool touchedByUser;
	Vector3 initialPosition;

	float zDistance;
	float t;

    // Initialize the cookie parameters
	public void Init(string letter)
	{
        cookieLetter = letter;
        // Random.Range(0, 100) yields 0 to 99, and only 51 to 99 pass the test, so lowercase is
        // picked 49 times in 100.
        cookieText.text = Random.Range(0, 100) > 50 ? cookieLetter.ToLower() : cookieLetter.ToUpper();
        Font font = Challenge_LIN_VIS_1_Monster_Letters_2.instance.cookieManager.GetFont();
        cookieText.font = font;
        cookieText.GetComponent<MeshRenderer>().material = font.material;

        rotationDirection = (Random.Range(0, 100) > 50) ? 1 : -1;
        // The integer overload excludes the upper bound, so the speed is 15 to 29 degrees per
        // second.
        rotationSpeed = Random.Range(15, 30);
	}

    // Set the cookie position
	public void SetPosition(Vector3 pos)
	{
		initialPosition = pos;
		transform.position = pos;
	}

	void Update()
	{
		if(touchedByUser)
		{
			Vector3 a = Input.mousePosition;
			// The depth captured at grab time is reused one unit nearer the camera, so the cookie
			// tracks the pointer on a fixed plane.
			Vector3 pos = new Vector3(a.x, a.y, zDistance - 1);

			Vector3 newPos = Camera.main.ScreenToWorldPoint(pos);

			transform.position = newPos;

			return;
		}

        // Spin the cookie
        t += Time.deltaTime * rotationDirection * rotationSpeed;
        transform.localRotation = Quaternion.Euler(0, 0, t);
	}

	void OnMouseDown()
	{
		touchedByUser = true;
		zDistance = Camera.main.WorldToScreenPoint(gameObject.transform.position).z;
		Challenge_LIN_VIS_1_Monster_Letters_2.instance.PlayAudioLetter(cookieLetter);
	}

	void OnMouseUp()
	{
        // Do nothing if monster is eating
		if(Challenge_LIN_VIS_1_Monster_Letters_2.instance.monster.eating)
		{
			// Releases during the monster's eating reaction snap the cookie back without judging
			// the drop.
			touchedByUser = false;
			transform.position = initialPosition;
			return;
		}

        // If the cookie is released when outside the cookie jar, feed it to the monster
        if(transform.position.y < -0.5f)
        {
	        // The stored letter is compared, not the displayed text, so upper or lower case does
	        // not matter. The displayed text is still what the callbacks receive.
	        if(cookieLetter == Challenge_LIN_VIS_1_Monster_Letters_2.instance.current.letter)
	        {
				Challenge_LIN_VIS_1_Monster_Letters_2.instance.OnDropCorrect(cookieText.text);
		    	gameObject.SetActive(false);
	        }
	        else
	        {
	         	Challenge_LIN_VIS_1_Monster_Letters_2.instance.OnDropWrong(cookieText.text);
	        }
        }

		touchedByUser = false;
		transform.position = initialPosition;
	}
}
