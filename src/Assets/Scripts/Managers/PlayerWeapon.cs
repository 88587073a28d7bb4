/*
 * Registers this component as Manager.playerWeapon. While the game is not paused and DEBUG_MODE is
 * on, number keys pick weapon indices and pass them to the PlayerShooter on the same object.
 */
using UnityEngine;

public class PlayerWeapon : MonoBehaviour
{
	public bool DEBUG_MODE;

    public Weapon[] weapons;

    private int currenWeaponNumber;

    public PlayerShooter playerShooter;
    // Use this for initialization
    void Awake()
    {
        // This is set in Awake, so scripts that read Manager.playerWeapon in their own Start find
        // it already assigned.
        Manager.playerWeapon = this;
    }

    void Start()
    {

		// Replaces any inspector-assigned playerShooter with the one found on this GameObject.
		playerShooter = transform.GetComponent<PlayerShooter> ();
         
	}

	void Select(int _number)
	{
		playerShooter.ChangeWeapon (_number);
	}

	// Update is called once per frame
	void Update()
    {
		if (Manager.GetPauseState ()) {
			return;
		}
		// The keys map to fixed, non-sequential indices; for example, key 4 selects index 14.
		if (DEBUG_MODE) {
			if (Input.GetKeyDown ("1")) {
				Select (0);
			}
			if (Input.GetKeyDown ("2")) {
				Select (1);
			}
			if (Input.GetKeyDown ("3")) {
				Select (2);
			}
			if (Input.GetKeyDown ("4")) {
				Select (14);
			}
			if (Input.GetKeyDown ("5")) {
				Select (4);
			}
			if (Input.GetKeyDown ("6")) {
				Select (9);
			}
			if (Input.GetKeyDown ("7")) {
				Select (6);
			}
			if (Input.GetKeyDown ("8")) {
				Select (17);
			}
			if (Input.GetKeyDown ("9")) {
				Select (10);
			}
		}
    }
}
