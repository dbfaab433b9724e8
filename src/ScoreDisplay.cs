/*
 * Copies GameManager.score into a label every frame.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour
{	
	public UILabel scoreLabel;
	
	private int _score;
	private string _scoreString = string.Empty;
	
	void Update()
	{
		_score = GameManager.score;
		
		// Pads with zeros to four digits, e.g. 7 gives "0007" and 42 gives "0042"; 1000 and above
		// are shown unpadded.
		if (_score < 10)
		{
			_scoreString = "000" + _score.ToString();
		}
		else if (_score < 100)
		{
			_scoreString = "00" + _score.ToString();
		}
		else if (_score < 1000)
		{
			_scoreString = "0" + _score.ToString();
		}
		else if (_score >= 1000)
		{
			_scoreString = _score.ToString();
		}
		
		scoreLabel.text = _scoreString;
	}
}
