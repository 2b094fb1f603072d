/*
 * Builds a running score in FixedUpdate while canCount is set. The rate is raised by the swift and
 * invincible flags that RageManager sets, and by a multiplier that steps up as the score passes
 * 100k, 1M, 10M and 100M. Passing 100k, 500k or 1M without losing a life or reviving records a
 * no-hit key in PlayerPrefs. At game over, GameOverAddScore saves and reports the best and
 * no-revive scores and adds to a challenge total. ResetScore re-arms everything for a new run.
 */
using System;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager instance;
	[NonSerialized]
	public float score;
	[NonSerialized]
	public int endScore;
	[NonSerialized]
	public bool canCount;
	public UILabel scoreLabel;
	public GameObject scoreSprite;
	public GameObject scoreLabelGameOverGO;
	private UILabel scoreLabelGameOver;
	private Vector3 scoreSpriteV;
	private Vector3 scoreSpriteS;
	private Vector3 spriteStartPos;
	private Vector3 spriteScale;
	[NonSerialized]
	public bool invincible;
	[NonSerialized]
	public bool swift;
	/// <summary>
	/// Runs from 1 to 5. FixedUpdate raises it as thresholds pass and ResetScore sets it back to 1.
	/// </summary>
	[NonSerialized]
	public int multiplier = 1;
	/// <summary>
	/// Points per second at multiplier 1.
	/// </summary>
	private float decimals = 1000f;
	/// <summary>
	/// One-shot guards for each threshold, re-armed by ResetScore.
	/// </summary>
	private bool canMoveDecimal1 = true;
	private bool canMoveDecimal2 = true;
	private bool canMoveDecimal3 = true;
	private bool canMoveDecimal4 = true;
	private bool canMoveDecimal5 = true;
	/// <summary>
	/// Cleared only when the 500k achievement is actually recorded.
	/// </summary>
	private bool canAchieve500k = true;

	private void Awake()
	{
		ScoreManager.instance = this;
		this.score = 0f;
		this.canCount = false;
		this.spriteStartPos = this.scoreSprite.transform.localPosition;
		this.spriteScale = this.scoreSprite.transform.localScale;
		this.scoreLabelGameOver = this.scoreLabelGameOverGO.GetComponent<UILabel>();
	}

	/// <summary>
	/// Re-reports any stored bests to Social at startup.
	/// </summary>
	private void Start()
	{
		if (PlayerPrefs.HasKey("Score"))
		{
			this.ReportScore(PlayerPrefs.GetInt("Score"));
		}
		if (PlayerPrefs.HasKey("ScoreNR"))
		{
			this.ReportScoreNR(PlayerPrefs.GetInt("ScoreNR"));
		}
	}

	/// <summary>
	/// Each step adds floor(delta × 1000 × multiplier × factor). The factor is 1 normally, 2 when
	/// swift and 3 when invincible; swift wins when both are set. At a 0.02 s fixed step with
	/// multiplier 1, that is 20, 40 or 60 points.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.canCount)
		{
			if (!this.invincible && !this.swift)
			{
				this.score += Mathf.FloorToInt(Time.deltaTime * this.decimals * this.multiplier);
			}
			else if (this.swift)
			{
				this.score += Mathf.FloorToInt(Time.deltaTime * (this.decimals * this.multiplier * 2f));
			}
			else if (this.invincible)
			{
				this.score += Mathf.FloorToInt(Time.deltaTime * (this.decimals * this.multiplier * 3f));
			}
			this.scoreLabel.text = this.score.ToString();
			if (this.score >= 10000f && this.canMoveDecimal1)
			{
				// At 10k the multiplier is still 1, so this call changes nothing in MoveGUI.
				this.MoveGUI();
				this.canMoveDecimal1 = false;
			}
			if (this.score >= 100000f && this.canMoveDecimal2)
			{
				this.multiplier = 2;
				this.MoveGUI();
				// Counts as no-hit when the life count still equals the character's stored life
				// value and no revive was used.
				if (!PlayerPrefs.HasKey("Achievement_noHit100k") && Player_Life.instance.lifeCount == PlayerPrefs.GetInt("Life_" + GameManager.instance.activePlayer) && ChallengesManager.instance.reviveCount == 0)
				{
					PlayerPrefs.SetString("Achievement_noHit100k", "Achievement_noHit100k");
				}
				this.canMoveDecimal2 = false;
			}
			if (this.score >= 500000f && this.canAchieve500k)
			{
				if (!PlayerPrefs.HasKey("Achievement_noHit500k") && Player_Life.instance.lifeCount == PlayerPrefs.GetInt("Life_" + GameManager.instance.activePlayer) && ChallengesManager.instance.reviveCount == 0)
				{
					PlayerPrefs.SetString("Achievement_noHit500k", "Achievement_noHit500k");
					this.canAchieve500k = false;
				}
			}
			if (this.score >= 1000000f && this.canMoveDecimal3)
			{
				this.multiplier = 3;
				this.MoveGUI();
				if (!PlayerPrefs.HasKey("Achievement_noHit1000k") && Player_Life.instance.lifeCount == PlayerPrefs.GetInt("Life_" + GameManager.instance.activePlayer) && ChallengesManager.instance.reviveCount == 0)
				{
					PlayerPrefs.SetString("Achievement_noHit1000k", "Achievement_noHit1000k");
				}
				this.canMoveDecimal3 = false;
			}
			if (this.score >= 1.0E+07f && this.canMoveDecimal4)
			{
				this.multiplier = 4;
				this.MoveGUI();
				this.canMoveDecimal4 = false;
			}
			if (this.score >= 1.0E+08f && this.canMoveDecimal5)
			{
				this.multiplier = 5;
				this.MoveGUI();
				this.canMoveDecimal5 = false;
			}
		}
	}

	/// <summary>
	/// Acts only once the multiplier reaches 5 and the 1136x640 layout is off. It springs the
	/// sprite 10 units left and widens its x scale by 10.
	/// </summary>
	private void MoveGUI()
	{
		if (this.multiplier >= 5 && !UIManager.instance.is1136x640)
		{
			this.scoreSpriteV = this.scoreSprite.transform.localPosition;
			SpringPosition.Begin(this.scoreSprite, this.scoreSpriteV - new Vector3(10f, 0f, 0f), 10f);
			this.scoreSpriteS = this.scoreSprite.transform.localScale + new Vector3(10f, 0f, 0f);
			this.scoreSprite.transform.localScale = this.scoreSpriteS;
		}
	}

	/// <summary>
	/// Rounds the score for display. Score is updated only when the run beats the stored value or
	/// none exists. ScoreNR is considered only for runs with a deathCount of exactly 1.
	/// ChallengeScore adds up every run; for example, 5000 stored plus 1200 gives 6200.
	/// </summary>
	public void GameOverAddScore()
	{
		this.endScore = (int)Mathf.Round(this.score);
		this.scoreLabelGameOver.text = this.endScore.ToString();
		if (PlayerPrefs.HasKey("Score"))
		{
			if (this.endScore > PlayerPrefs.GetInt("Score"))
			{
				this.ReportScore(this.endScore);
			}
		}
		else
		{
			this.ReportScore(this.endScore);
		}
		if (Player_Life.instance.deathCount == 1)
		{
			if (PlayerPrefs.HasKey("ScoreNR"))
			{
				if (this.endScore > PlayerPrefs.GetInt("ScoreNR"))
				{
					PlayerPrefs.SetInt("ScoreNR", this.endScore);
					this.ReportScoreNR(this.endScore);
				}
			}
			else
			{
				PlayerPrefs.SetInt("ScoreNR", this.endScore);
				this.ReportScoreNR(this.endScore);
			}
		}
		if (PlayerPrefs.HasKey("ChallengeScore"))
		{
			PlayerPrefs.SetInt("ChallengeScore", PlayerPrefs.GetInt("ChallengeScore") + this.endScore);
		}
		else
		{
			PlayerPrefs.SetInt("ChallengeScore", this.endScore);
		}
	}

	/// <summary>
	/// Counting restarts only outside the tutorial.
	/// </summary>
	public void ResetScore()
	{
		this.score = 0f;
		this.multiplier = 1;
		this.scoreSprite.transform.localPosition = this.spriteStartPos;
		this.scoreSprite.transform.localScale = this.spriteScale;
		this.scoreLabel.text = this.score.ToString();
		this.canMoveDecimal1 = true;
		this.canMoveDecimal2 = true;
		this.canMoveDecimal3 = true;
		this.canMoveDecimal4 = true;
		this.canMoveDecimal5 = true;
		if (!GameManager.instance.tutorial)
		{
			this.canCount = true;
		}
	}

	/// <summary>
	/// Also persists the value. ReportScoreNR does not persist, so its callers write ScoreNR
	/// themselves.
	/// </summary>
	public void ReportScore(int best)
	{
		PlayerPrefs.SetInt("Score", best);
		Social.ReportScore(best, "Score", success => { });
	}

	public void ReportScoreNR(int best)
	{
		Social.ReportScore(best, "ScoreNR", success => { });
	}
}
