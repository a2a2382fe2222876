/*
 * A BaseParty subclass whose JudgeSpawn override does nothing when called.
 */
using UnityEngine;
using Shopping;


/// <summary>
/// 垃圾党课四：清晰减塑
/// </summary>
public class PartyTypeFour : BaseParty
{


	public override void JudgeSpawn ()
	{
	}
}
