using UnityEngine;

public class Timer {
	public enum  Counting {INCREASE, DECREASE};
	private float _time;
	private float _tmpTime;
	private string _minutes;
	private string _seconds;
	private bool _loop;
	private bool _isOver;
	private bool _isTimer;
	private Counting _counting;
	private float _interval;
	private float _incTime;
	private int	  _loopCount;
	private bool _saveIt;
	private string _timerName;
	/// <summary>
	/// When saving, a stored value replaces the given time, and the given time only seeds the key
	/// on the first run; for INCREASE the stored value is the progress, seeded with 0. _tmpTime
	/// always keeps the constructor argument.
	/// </summary>
	public Timer(float time, bool loop, bool isTimer, bool saveIt, Counting counting, string timerName) {
		_tmpTime = time;
		_time = time;
		_loop = loop;
		_isTimer = isTimer;
		_counting = counting;
		_saveIt = saveIt;
		_timerName = timerName;
		if (_saveIt) {
			if (!PlayerPrefs.HasKey(_timerName)) {
				PlayerPrefs.SetFloat(_timerName, _counting == Counting.INCREASE ? 0f : _time);
			}
			else {
				_time = PlayerPrefs.GetFloat(_timerName, -1);
			}
		}
		// For INCREASE the given time becomes the target (_incTime) and counting starts from 0, or
		// from the saved progress.
		if (_counting == Counting.INCREASE) {
			_incTime = _tmpTime;
			_time = _saveIt ? PlayerPrefs.GetFloat(_timerName, 0f) : 0f;
		}
	}
	
	/// <summary>
	/// This overload ends at _interval instead of 0 or _incTime, and it sets no _incTime.
	/// </summary>
	public Timer(float time, bool loop, bool isTimer, bool saveIt, Counting counting, float interval, string timerName) {
		_tmpTime = time;
		_time = time;
		_loop = loop;
		_isTimer = isTimer;
		_counting = counting;
		_interval = interval;
		_saveIt = saveIt;
		_timerName = timerName;
		if (_saveIt) {
			if (!PlayerPrefs.HasKey(_timerName)) {
				PlayerPrefs.SetFloat(_timerName, _time);
			}
			else {
				_time = PlayerPrefs.GetFloat(_timerName, -1);
			}
		}
		if (_counting == Counting.DECREASE && _interval > _time) {
			Debug.LogError("The specified time must be greater than the interval. Tip: Check the 'Counting' value.");
		}
		if (_counting == Counting.INCREASE && _interval < _time) {
			Debug.LogError("The specified interval must be greater than the time. Tip: Check the 'Counting' value.");
		}
	}

	public float getTime() {
		return Mathf.Floor(_time);
	}

	public string getMinutes() {
		return _minutes;
	}
	public string getSeconds() {
		return _seconds;
	}
	public int getLoopCount() {
		return _loopCount;
	}
	public void setTime(float time) {
		_time = time;
	}

	public void saveTime() {
		if (_saveIt) {
			PlayerPrefs.SetFloat(_timerName, _time);
		}
	}

	public void start() {
		_isTimer = true;
	}

	public void stop() {
		_isTimer = false;
	}

	public bool IsOver() {
		return _isOver;
	}


	
	/// <summary>
	/// Only the time is reset, to 0 for INCREASE without an interval; _isOver and _loopCount keep
	/// their values. The stored value is rewritten only if the key already exists.
	/// </summary>
	public void resetTimer() {
		_time = _counting == Counting.INCREASE && _interval == 0 ? 0f : _tmpTime;
		if (PlayerPrefs.HasKey(_timerName) && _saveIt) {
			PlayerPrefs.SetFloat(_timerName, _time);	
		}
	}

	public void updateTime() {
		if (_isTimer) {
			if (_counting == Counting.DECREASE) {
				_time -= Time.deltaTime;
			}
			else {
				_time += Time.deltaTime;
			}

			// These strings are computed before the end check clamps the time. For example, 125.7
			// s gives "02" and "05".
			_minutes =  Mathf.Floor(_time/60).ToString("00");
			_seconds =  Mathf.Floor(_time%60).ToString("00");
			// A zero interval means none was given, which is always the case with the first
			// constructor.
			if (_interval!= 0) {
				if (_counting == Counting.DECREASE && _time <= _interval) {
					_isOver = true;
					_time = _interval;
					// A looping timer restarts and counts a loop, so _isOver stays true only when
					// looping is off.
					if (_loop) {
						_time = _tmpTime;
						_isOver = false;
						_loopCount++;
					}
				}
				if (_counting == Counting.INCREASE && (_time) >= _interval) {
					_isOver = true;
					_time = _interval;
					if (_loop) {
						
						_time = _tmpTime;
						_isOver = false;
						_loopCount++;
					}
				}
			}
			else {
				// The countdown ends at 0.1 s or below, then snaps to 0.
				if (_counting == Counting.DECREASE && (_time) <= 0.1) {
					_isOver = true;
					_time = 0;
					if (_loop) {
						_time = _tmpTime;
						_isOver = false;
						_loopCount++;
					}
				}
				// Restarts from 0, not _tmpTime, because for INCREASE _tmpTime holds the target.
				if (_counting == Counting.INCREASE && _time >= _incTime) {
					_isOver = true;
					_time = 0;
					if (_loop) {
						_time = 0;
						_isOver = false;
						_loopCount++;
					}
				}
			}
		}
	}
}
