/*
 * Stores one team's car, budget, driver and season standing; CompareTo orders teams by points,
 * highest first, while CT_SortByQ orders them by qualifying time, lowest first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//careerTeam are the opponent teams in career mode, as well as the player team

[System.Serializable]
public class careerTeam : System.IComparable<careerTeam> {
	public string name;
	public string car;
	public string model;
	public int raceBudget;
	public int driverRtg;
	public float bonus;
	public string aiDriver;
	public bool isAI;
	public int points;
	public int posFinal;
	public float qTime;

	public careerTeam(string nme, string crn, string mdl, int bdg, int rtg, string aiNme, float bns) {
		name = nme;
		car = crn;
		model = mdl;
		raceBudget = bdg;
		driverRtg = rtg;
		aiDriver = aiNme;
		isAI = true;
		points = 0;
		bonus = bns;
	}

	/// <summary>
	/// Ties return 0, so List.Sort may leave tied teams in any order.
	/// </summary>
	public int CompareTo(careerTeam other) {

		if(points < other.points)
			return 1;

		if(points > other.points)
			return -1;

		return 0;      
	}

}

public class CT_SortByQ : IComparer<careerTeam>
{
	/// <summary>
	/// gameControl.displayResultsQ sorts with this, so the fastest time ends up at index 0.
	/// </summary>
	public int Compare(careerTeam ct1, careerTeam ct2)
	{
		if(ct1.qTime > ct2.qTime)
			return 1;
		else
			if(ct1.qTime < ct2.qTime)
				return -1;
		else
			return 0;
	}
}
