/*
 * Rotates M and H from the system time, or runs a countdown of at most 60 seconds shown through
 * M's rotation. StartCountdown arms the countdown and Update ticks it once per second. On reaching
 * zero, Update sends OnCountdownComplete to the callback object, with this clock as the argument.
 * Ring plays the "clock_ring" sound and fires the Animator "go" trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockBehaviour : MonoBehaviour
{
	public ClockMode clockMode;
	public Transform H;
	public Transform M;
	
	private int countdownInitialTime;
	private float countdownStamp;
	private int secondStamp;
	private bool countdownActive;
	private Text outputTimeText;
	private GameObject callback;
    private Animator m_animator;
    private SoundsHandler m_soundsHandler;
    private AudioSource m_audioSource; 

    public enum ClockMode{
		CurrentTime, Countdown
	}

    private void Awake()
    {
        this.m_animator = this.GetComponent<Animator>();
        this.m_soundsHandler = this.GetComponent<SoundsHandler>();
        this.m_audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    void Update() {
		switch(this.clockMode){
			case ClockMode.CurrentTime:

				if(!this.H.gameObject.activeInHierarchy)
				{
					this.H.gameObject.SetActive(true);
				}
				
				// Integer math runs before the float cast: minute 45 gives 4500/60 = 75, then 270
				// degrees.
				float m_pos = System.DateTime.Now.Minute * 100 / 60;
				float m_rot = 360 * m_pos / 100;
				this.M.localRotation = Quaternion.Euler(0, 0, m_rot);

				// Only whole hours count: hour 15 gives 1500/12 = 125, so 450 degrees, the same as
				// 90.
				float h_pos = (System.DateTime.Now.Hour) * 100 / 12;
				float h_rot = 360 * h_pos / 100;
				this.H.localRotation = Quaternion.Euler(0,0,h_rot);

			break;
			case ClockMode.Countdown:
			

				if(!this.countdownActive)
					return;
				
				this.H.gameObject.SetActive(false);
				
				// countdownStamp starts at 0, so the first frame decrements at once, and
				// StartCountdown(10) shows 9 immediately.
				if(this.countdownStamp < Time.time){
					this.countdownStamp = Time.time + 1;
					this.secondStamp--;
				}
				
				float m_pos2 = this.secondStamp * 100 / 60;
				float m_rot2 = 360 * m_pos2 / 100;
				this.M.localRotation = Quaternion.Euler(0, 0, m_rot2);
				
				if(this.outputTimeText != null)
					this.outputTimeText.text = this.secondStamp.ToString();
				
				if(this.secondStamp == 0){
					this.countdownActive = false;
					if(this.callback != null)
						this.callback.SendMessage("OnCountdownComplete", this);
				}
			break;
		}		
	}

	public void SetClockMode( ClockMode mode ){
		this.clockMode = mode;
		countdownActive = false;
	}

	public void StartCountdown(int seconds, Text output = null, GameObject _callback = null){
		seconds = (seconds < 0 || seconds > 60)? 60 : seconds;
		
		this.secondStamp = seconds;
		this.countdownStamp = 0;
		this.countdownActive = true;
		this.callback = _callback;
		
		// Set only by the first StartCountdown call, so GetFloatAbs always measures against that
		// first duration.
		if(this.countdownInitialTime == 0)
			this.countdownInitialTime = seconds;
		
		if(output != null)
		{
			this.outputTimeText = output;
		}
		
	}
	
	public void StopCountdown(){
		this.countdownActive = false;
	}
	
	public void SubstractTime(int seconds){
	
		// Subtracts only when more time remains, so 5 seconds left minus 5 does nothing and zero
		// is reached only by ticking.
		if(this.secondStamp > seconds)
		{
			this.secondStamp-= seconds;
		}
	}

	public void Ring()
    {
        this.m_audioSource.clip = this.m_soundsHandler.GetSound("clock_ring");
        this.m_audioSource.Play();
        this.m_animator.SetTrigger("go");
    }
	
	public float GetFloatAbs(){
		
		// Integer percent comes first: 45 of 60 gives 4500/60 = 75, returned as 0.75.
		return ((this.secondStamp * 100) / this.countdownInitialTime) / 100f;
	}
	
	public int GetTimeLeft(){
		return this.secondStamp;
	}
}
