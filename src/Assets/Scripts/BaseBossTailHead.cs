/*
 * Passes TailIsOpen and FinishPhase straight on to the linked BaseBoss2.
 */
using UnityEngine;

public class BaseBossTailHead : MonoBehaviour
{
	public BaseBoss2 BaseBoss2;

	public void TailIsOpen()
	{
		BaseBoss2.TailIsOpen();
	}

	public void FinishPhase()
	{
		BaseBoss2.FinishPhase();
	}
}
