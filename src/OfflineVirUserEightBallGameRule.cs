using System;

/// <summary>
/// The 8-ball rules of the game against the virtual user. It is given each shot's facts (setAllParas) and rules on
/// them for the shooter: the decision (what happened; the texts after the shot tell it) and the action (who plays on
/// and how). It keeps the stage of the game (shottype) and the balls of each group still on the table.
/// Decisions: 0 no ball hit; 1 a legal pocket; 2 the cue ball pocketed; 3 on the break fewer than 4 balls at a
/// cushion, on the open table the 8 hit first, with groups set another ball than the shooter's hit first; 4 nothing
/// pocketed, no foul (the break, the open table), or with groups set no ball at a cushion after the contact (a
/// foul); 5 with groups set none of the shooter's balls pocketed, no foul; 6 the 8 pocketed last; 7 the 8 pocketed
/// early or with a foul (a wrong called pocket comes as the cue ball pocketed).
/// Actions: 4 the shooter wins, 0 loses; 1 plays on (an open table may be settled), 5 plays on (after the break);
/// 3 the turn passes; 2 a foul with the cue ball (the game makes it 20 or 21); 7 a foul, ball in hand; 6 a foul on
/// the break, ball in hand behind the head string.
/// </summary>
public class OfflineVirUserEightBallGameRule
{
	public int shottype;
	private bool[] smallball = { true, true, true, true, true, true, true };
	private bool[] bigball = { true, true, true, true, true, true, true };
	private int ballfirsttouch;
	private bool ball0inhole;
	private bool ball8inhole;
	private bool newballinhole;
	private int numberballinhole;
	private int[] bih = new int[0];
	private int numberballinwall;

	public OfflineVirUserEightBallGameRule(int shottype)
	{
		this.shottype = shottype;
	}

	/// <summary>The solids (1..7) and stripes (9..15) still on the table, as saved for a resume.</summary>
	public void setsmallball(bool[] b)
	{
		smallball = b;
	}

	public void setbigball(bool[] b)
	{
		bigball = b;
	}

	public void setAllParas(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, bool ball8inhole, int[] bih, int numberballinwall, bool smallballinwall, bool bigballinwall)
	{
		this.ballfirsttouch = ballfirsttouch;
		this.newballinhole = newballinhole;
		this.ball0inhole = ball0inhole;
		this.numberballinhole = numberballinhole;
		this.ball8inhole = ball8inhole;
		this.bih = bih;
		this.numberballinwall = numberballinwall;
		for (int i = 0; i < numberballinhole; i++)
		{
			if (bih[i] > 0 && bih[i] < 8)
			{
				smallball[bih[i] - 1] = false;
			}
			else if (bih[i] > 8)
			{
				bigball[bih[i] - 9] = false;
			}
		}
	}

	/// <summary>The decision for the shooter, who is on the 8 (endgame) or plays the solids (selectball) or the stripes.</summary>
	public int getDecision(bool endgame, bool selectball)
	{
		Predicate<int> own = b => endgame ? b == 8 : selectball ? b > 0 && b < 8 : b > 8;
		if (ball8inhole)
		{
			return endgame && !ball0inhole && ballfirsttouch == 8 ? 6 : 7;
		}
		if (ball0inhole)
		{
			return 2;
		}
		if (ballfirsttouch < 1)
		{
			return 0;
		}
		if (shottype == OfflineVirUserEightBallShotType.FIRST_SHOT)
		{
			return newballinhole ? 1 : numberballinwall < 4 ? 3 : 4;
		}
		if (shottype == OfflineVirUserEightBallShotType.SHOT_BALL_NOT_SPEC)
		{
			return ballfirsttouch == 8 ? 3 : newballinhole ? 1 : 4;
		}
		if (!own(ballfirsttouch))
		{
			return 3;
		}
		if (Array.Exists(bih, own))
		{
			return 1;
		}
		return newballinhole || numberballinwall > 0 ? 5 : 4;
	}

	public int getActionAfterDecision(int decision, bool endgame)
	{
		switch (decision)
		{
			case 6:
				return 4;
			case 7:
				return 0;
			case 1:
				return shottype == OfflineVirUserEightBallShotType.FIRST_SHOT ? 5 : 1;
			case 2:
				return 2;
			case 5:
				return 3;
			case 4:
				if (shottype != OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC)
				{
					return 3;
				}
				return 7;
			default:
				return shottype == OfflineVirUserEightBallShotType.FIRST_SHOT ? 6 : 7;
		}
	}

	public int getshottype()
	{
		return shottype;
	}

	/// <summary>On to the next stage: the break, the open table, groups set.</summary>
	public void changeShotType()
	{
		shottype = Math.Min(shottype + 1, OfflineVirUserEightBallShotType.SHOT_BALL_HAS_SPEC);
	}

	public int getNumberBallInHole()
	{
		return numberballinhole;
	}

	public int[] getBallInHole()
	{
		return bih;
	}

	public bool getBall0InHole()
	{
		return ball0inhole;
	}

	public bool[] getsmallballcol()
	{
		return smallball;
	}

	public bool[] getbigballcol()
	{
		return bigball;
	}

	public bool checksmallballnull()
	{
		return !Array.Exists(smallball, b => b);
	}

	public bool checkbigballnull()
	{
		return !Array.Exists(bigball, b => b);
	}
}
