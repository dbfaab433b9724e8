/*
 * Fills one leaderboard row with a padded rank, the upper-cased name and the score. It highlights
 * the row whose name matches the player's and colors every other row by difficulty.
 */
using UnityEngine;

public class LeaderboardNode : MonoBehaviour {

	public UISprite backgroundSprite;
	public UILabel rankingLabel;
	public UILabel nameLabel;
	public UILabel scoreLabel;
	public TweenColor uiColor; 
	
	public void SetNode(int _rankingNumber, string _name, string _score)
	{
		rankingLabel.text = _rankingNumber.ToString();

		// Negative ranks show blank; all others are padded to eight digits, so 7 becomes
		// "00000007" and 12345 becomes "00012345".
		if(_rankingNumber < 0){
			rankingLabel.text = string.Empty;
		}else if (_rankingNumber < 10) {
			rankingLabel.text = "0000000" + _rankingNumber.ToString();
		} else if (_rankingNumber < 100) {
			rankingLabel.text = "000000" + _rankingNumber.ToString();
		} else if (_rankingNumber < 1000) {
			rankingLabel.text = "00000" + _rankingNumber.ToString();
		} else if (_rankingNumber < 10000) {
			rankingLabel.text = "0000" + _rankingNumber.ToString();
		} else if (_rankingNumber < 100000) {
			rankingLabel.text = "000" + _rankingNumber.ToString();
		} else if (_rankingNumber < 1000000) {
			rankingLabel.text = "00" + _rankingNumber.ToString();
		} else if (_rankingNumber < 10000000) {
			rankingLabel.text = "0" + _rankingNumber.ToString();
		} else if (_rankingNumber >= 10000000) {
			rankingLabel.text = _rankingNumber.ToString();
		}
		
		nameLabel.text = _name.ToUpper();
		scoreLabel.text = _score;
		
		// The match uses the name as passed in, before upper-casing, and the color tween restarts
		// from its first color.
		if(GameManager.playerName == _name){
			
			uiColor.ResetToBeginning();
			uiColor.PlayForward();
			
		}else{
			
			// Other rows stop the tween and get a fixed background color: white for basic and
			// ultra, and dark gray (35/255 per channel) for super.
			uiColor.enabled = false;
			
			switch(GameManager.Instance.difficulty){
			case Difficulty.basic:
				
				backgroundSprite.color = Color.white;
				break;
				
			case Difficulty.super:
				
				backgroundSprite.color = new Color(35/255.0f, 35/255.0f, 35/255.0f, 1.0f);
				break;

			case Difficulty.ultra:
				
				backgroundSprite.color = Color.white;
				break;
			}
		}
	}
}
