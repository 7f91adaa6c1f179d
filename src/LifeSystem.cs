/*
 * Holds a life count kept between a minimum and a maximum and stored in PlayerPrefs under "Life".
 * The constructor prefers a stored value over the one passed in, and changes are written back only
 * when saveLife is called.
 */
using UnityEngine;

public class LifeSystem {

	private int _life;
	private int _maxLife;
	private int _minLife;

	public LifeSystem(int life,int minLife,int maxLife){
		_life = life;
		_minLife = minLife;
		_maxLife = maxLife;

		if (!PlayerPrefs.HasKey ("Life")) {
			PlayerPrefs.SetInt ("Life", _life);
		} else {
			_life = PlayerPrefs.GetInt ("Life",-1);
		}
	}

	public int getLife(){
		return _life;
	}

	public void setLife(int life){
		_life = life;
	}

	/// <summary>
	/// Steps up and then undoes the step if it passed the maximum, so with a maximum of 5 a count
	/// of 5 stays 5.
	/// </summary>
	public void addLife(){
		_life++;
		if (_life > _maxLife) {
			_life--;
		}
	}

	public void lessLife(){
		_life--;
		if (_life < _minLife) {
			_life++;
		}
	}

	public int getMaxLife(){
		return _maxLife;
	}

	public int getMinLife(){
		return _minLife;
	}

	public void saveLife(){
		PlayerPrefs.SetInt ("Life", _life);
	}

}
