/*
 * Counts TimeInSec up or down each frame by the frame time while TimerCanRun is set and the value
 * is above zero. It splits the value into minutes, seconds and hundredths and writes it to
 * Text_Timer in the chosen format. Once the value is zero or less, the next frame clears
 * TimerCanRun, which halts further updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerHandler : MonoBehaviour {
	public static TimerHandler _instance;
	public enum e_TimeFormat
	{
		SS, SS_MS, MM_SS, MM_SS_MS, Auto
	}
	public enum e_TimeType
	{
		Increment, Decrement
	}
	public Text Text_Timer;
	public float	TimeInSec;
	public float	mf_ElapsedTime;
	public e_TimeType m_TimeType;
	public e_TimeFormat m_TimeFormat;
	int	min;
	int	Sec;
	int	MilliSec;
	public bool	TimerCanRun;
	
	void Awake()
	{
		_instance = this;
	}
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_TimeType == e_TimeType.Decrement)
		{
			TimerDec ();
		}
		if(m_TimeType == e_TimeType.Increment)
		{
			TimerInc ();
		}
		
	}
	public void TimerInc()
	{
		
		// Needs a positive start value, because at 0 the increment mode stops on its first frame.
		if (TimeInSec > 0 && TimerCanRun) 
		{
			TimeInSec+=  Time.deltaTime;
			
			// Seconds round up, so 59.2 gives 60, shown as 1 minute 0 seconds.
			min = (Mathf.CeilToInt(TimeInSec) / 60 );
			Sec = (Mathf.CeilToInt(TimeInSec) %60  );
			// Takes the rounded-up hundredths of a second, e.g. 61.237 s gives 24.
			MilliSec =(Mathf.CeilToInt(TimeInSec * 100) %100);
			
			Update_TimeText ();
		} 
		else if(TimerCanRun)
		{
			TimerCanRun = false;
			Debug.Log("---- Call Revive");
			
		}
	}
	public void TimerDec()
	{
		
		if (TimeInSec > 0 && TimerCanRun) 
		{
			TimeInSec -= Time.deltaTime;
			
			min = (Mathf.CeilToInt(TimeInSec) / 60 );
			Sec = (Mathf.CeilToInt(TimeInSec) %60  );
			MilliSec = (Mathf.CeilToInt(TimeInSec * 100) %100);
			
			Update_TimeText ();
		} 
		else if(TimerCanRun)
		{
			TimerCanRun = false;
		}
	}
	void Update_TimeText()
	{
		
		if (m_TimeFormat == e_TimeFormat.SS)
		{
			Text_Timer.text = "" + (Sec.ToString ("00")) ;
		}
		else if (m_TimeFormat == e_TimeFormat.SS_MS) 
		{
			// Hundredths are not padded: 12.0625 s reads 13:7s, because the seconds round up to 13
			// and the hundredths come out as 7.
			Text_Timer.text = "" + (Sec.ToString ("00")) + ":" + (MilliSec.ToString ("0")) + "s";
		}
		else if (m_TimeFormat == e_TimeFormat.MM_SS) 
		{
			Text_Timer.text = "" + (min.ToString ("00")) + ":" + (Sec.ToString ("00"));
		}
		else if (m_TimeFormat == e_TimeFormat.MM_SS_MS) 
		{
			Text_Timer.text = "" + (min.ToString ("00")) + ":" + (Sec.ToString ("00")) + ":" + (MilliSec.ToString ("0")) + "s"; 
		}
		else if (m_TimeFormat == e_TimeFormat.Auto) 
		{
			// Minutes stay 0 up to 59 s, so that range uses the seconds-only layout.
			if(min <= 0)
			{
				Text_Timer.text = "" + (Sec.ToString ("00")) + ":" + (MilliSec.ToString ("0")) + "s";
			}
			else
			{
				Text_Timer.text = "" + (min.ToString ("00")) + ":" + (Sec.ToString ("00")) + ":" + (MilliSec.ToString ("0")) + "s"; 
			}
		}
	}
}
