using UnityEngine;

public class Points : MonoBehaviour
{
	//scripts
	public SetText setText;

	public int pointLenght;

	private string points;


	private int lastPoints;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		// The text is rebuilt only when the score changes.
		if (lastPoints != Manager.GetPoints ()) {
			points = Manager.GetPoints ().ToString ();
			// Left-pads with zeros, so pointLenght 6 and score 42 gives "000042"; longer scores
			// are shown unpadded.
			if (points.Length < pointLenght) {
				points = points.Insert (0, new string ('0', pointLenght - points.Length));
			}
			setText.SetNewText (points);
		}
		lastPoints = Manager.GetPoints ();
	}
}
