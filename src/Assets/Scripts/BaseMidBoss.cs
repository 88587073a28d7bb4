/*
 * Fires laser volleys in rounds. StartPhase resets the counters and arms a start delay. Update
 * then waits phaseStartWaitngMax seconds and calls Phase1 every phaseDelayMax seconds; Phase1
 * chooses a volley by counterCurrent. After enough rounds it sets stopped and hands over to
 * phase2. Until stopped is set, Update runs even without StartPhase, and then there is no start
 * delay because phaseStartWaitng starts false.
 */
using UnityEngine;

public class BaseMidBoss : MonoBehaviour
{
	public BaseMidBossPhase2 phase2;
	public float phaseDelayMax;
	public float phaseStartWaitngMax;

	private float phaseDelayCurrent;
	private float phaseStartWaitngCurrent;

	public GameObject simpleLaser;

	public Transform midPos;

	public Transform topPos;
	public Transform endTopPos;

	public Transform lowPos;

	private int counterMax;
	private int counterCurrent;

	private int iterationsCurrent;
	public int iterationsMax;

	public bool stopped;

	private bool phaseStartWaitng;

	public float phaseDelayMaxNormal;
	public float phaseDelayMaxEasy;

	void Start()
	{
		SetDifficulty();
		// With counterMax 5 the counter wraps after 4, so one round is the volleys for 0 through
		// 4.
		counterMax = 5;
	}

	/// <summary>
	/// Difficulties other than Easy and normal keep the inspector's phaseDelayMax.
	/// </summary>
	void SetDifficulty()
	{
		switch (Manager.difficulty)
		{
			case Difficult.Easy:
				phaseDelayMax = phaseDelayMaxEasy; break;
			case Difficult.normal:
				phaseDelayMax = phaseDelayMaxNormal; break;
		}
	}

	public void StartPhase()
	{
		phaseStartWaitngCurrent = 0.0f;
		phaseStartWaitng = true;
		stopped = false;
		phaseDelayCurrent = 0.0f;
		counterCurrent = 0;
		iterationsCurrent = 0;
	}

	void Phase1()
	{
		// Every volley uses midPos's rotation, whatever spawn point it uses.
		if (counterCurrent == 0)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, lowPos.position, midPos.rotation);
		}

		if (counterCurrent == 1)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, topPos.position, midPos.rotation);
			Instantiate(simpleLaser, endTopPos.position, midPos.rotation);
		}

		if (counterCurrent == 2)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, lowPos.position, midPos.rotation);
		}

		if (counterCurrent == 3)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, lowPos.position, midPos.rotation);
		}

		if (counterCurrent == 4)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, topPos.position, midPos.rotation);
			Instantiate(simpleLaser, endTopPos.position, midPos.rotation);
		}

		if (counterCurrent == 5)
		{
			Instantiate(simpleLaser, midPos.position, midPos.rotation);
			Instantiate(simpleLaser, lowPos.position, midPos.rotation);
		}

		counterCurrent++;

		if (counterCurrent >= counterMax)
		{
			counterCurrent = 0;

			iterationsCurrent++;

			// Example: iterationsMax 2 stops once iterationsCurrent reaches 3, so it runs three
			// rounds, or fifteen volleys.
			if(iterationsCurrent > iterationsMax)
			{
				iterationsCurrent = 0;
				stopped = true;
				phase2.StartPhase();
			}
		}
	}

	void Update()
	{
		if (stopped)
			return;

		if (phaseStartWaitng)
		{
			phaseStartWaitngCurrent += Time.deltaTime;

			if(phaseStartWaitngCurrent >= phaseStartWaitngMax)
			{
				phaseStartWaitng = false;
				phaseStartWaitngCurrent = 0.0f;
			}
			else
			{
				return;
			}
		}

		phaseDelayCurrent += Time.deltaTime;

		if(phaseDelayCurrent >= phaseDelayMax)
		{
			// Resetting to zero drops any leftover time instead of carrying it into the next
			// interval.
			phaseDelayCurrent = 0.0f;

			Phase1();
		}
	}
}
