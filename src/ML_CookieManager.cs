/*
 * Pools ten cookie instances and places a random subset each round. Init must run first: it fills
 * the pool and the spot list that StartGame shuffles and indexes by cookie position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ML_CookieManager : MonoBehaviour 
{
	public Transform cookieContainer;
	public Transform cookieSpots;
	public Font[] fonts;

	List<ML_Cookie> cookies = new List<ML_Cookie>();
	List<Transform> spots = new List<Transform>();

	public void Init(VFS vfs, VFS soundsVfs) 
	{
        int n = 0;
		for(int i = 0; i < 10; i++)
		{
            GameObject g = GameObject.Instantiate(vfs.Get<GameObject>("cookie_" + n), cookieContainer);
            ML_Cookie cookie = g.GetComponent<ML_Cookie>();
			cookie.gameObject.SetActive(false);
			cookies.Add(cookie);

            // The prefab index cycles 0, 1, 2, 0, so the ten cookies use cookie_0 through cookie_2
            // in turn.
            if(n < 2)
            {
                n++;
            }
            else
            {
                n = 0;
            }
		}

		foreach(Transform T in cookieSpots)
		{
			spots.Add(T);
		}
	}

    // Shuffle the cookies and assign new letters;
	public void StartGame(ML_CarouselItem item) 
	{
		// Shuffling gives each round new positions. cookieSpots needs at least 8 children, because
		// up to 8 spots are indexed.
		MathUtils.Shuffle<Transform>(spots);

		foreach(ML_Cookie cookie in cookies)
		{
			cookie.gameObject.SetActive(false);
		}

		int right = 0;
		// The integer range excludes 9, so 6 to 8 cookies appear.
		int N = Random.Range(6, 9);
		for(int i = 0; i < N; i++)
		{
			ML_Cookie cookie = cookies[i];

			// The target letter goes to indices 0, 2 and 4. Once right reaches 3, index 6 and
			// every odd index get GetRandomLetter.
			if(right == 3)
			{
				cookie.Init(Challenge_LIN_VIS_1_Monster_Letters_2.instance.carousel.GetRandomLetter());
			}
			else if(i % 2 == 0)
			{
				cookie.Init(item.letter);
				right++;
			}
			else
			{
				cookie.Init(Challenge_LIN_VIS_1_Monster_Letters_2.instance.carousel.GetRandomLetter());
			}

            cookie.SetPosition(spots[i].position);
			cookie.gameObject.SetActive(true);
		}
	}

    // Hide the cookies
	public void Restart()
	{
		foreach(ML_Cookie cookie in cookies)
		{
			cookie.gameObject.SetActive(false);
		}
	}

	public Font GetFont()
	{
		return fonts[Random.Range(0, fonts.Length)];
	}
}
