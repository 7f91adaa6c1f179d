/*
 * Measures elapsed wall-clock time from a moment persisted in PlayerPrefs under "SavedTime". The
 * constructor reads that moment, or stores the current time on the first run. SaveCurrentTime
 * moves the moment to now, and each get*Diff method measures from it through CalculateDiff in
 * whole units.
 */
using System;
using UnityEngine;

public class TimeDifference {
	public enum Different {SECONDS, MINUTES, HOURS, DAYS};
	private DateTime _savedTime;
	
	
	public TimeDifference ()
	{
		if (!PlayerPrefs.HasKey("SavedTime")) {
			PlayerPrefs.SetString("SavedTime", DateTime.Now.ToString());
			_savedTime = DateTime.Now;
		}
		else {
			// The moment is stored as DateTime.ToString text and parsed back with
			// Convert.ToDateTime, so both steps depend on the current culture's date format.
			_savedTime = Convert.ToDateTime(PlayerPrefs.GetString("SavedTime", DateTime.Now.ToString()));
		}
	}

	/// <summary>
	/// The stored value and this instance both move to now, so later differences count from here.
	/// </summary>
	public void SaveCurrentTime () {
		_savedTime = DateTime.Now;
		PlayerPrefs.SetString("SavedTime", DateTime.Now.ToString());
	}
	public int getDayDiff() {
		return CalculateDiff(Different.DAYS);
	}
	public int getHourDiff() {
		return CalculateDiff(Different.HOURS);
	}
	public int getMinuteDiff() {
		return CalculateDiff(Different.MINUTES);
	}
	public int getSecondDiff() {
		return CalculateDiff(Different.SECONDS);
	}
	public DateTime getSavedTime() {
		return _savedTime;
	}

	private int CalculateDiff(Different diff) {
		TimeSpan interval = DateTime.Now - _savedTime;

		// Each total is truncated toward zero by the int cast, so 90 minutes gives 1 hour or 5400
		// seconds. If the saved moment lies in the future, the counts are negative.
		int sec = (int)interval.TotalSeconds;
		int minute = (int)interval.TotalMinutes;
		int hour = (int)interval.TotalHours;
		int day = (int)interval.TotalDays;

		switch (diff) {
		case Different.SECONDS:
			return sec;
		case Different.MINUTES:
			return minute;
		case Different.HOURS:
			return hour;
		case Different.DAYS:
			return day;
		default:
			return -1;
		}
	}
}
