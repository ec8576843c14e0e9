/*
 * Level-transition portal. When the player enters its trigger, it hands itself to
 * Control.Transition. While the player or an object tagged Satan stays inside, it shows a marker
 * child that follows that object's x. In cinematic mode it stays where it is instead of using the
 * base movement.
 */
using PathologicalGames;
using UnityEngine;

public class Portal : Entity
{
	public bool cinematic;

	public Portal()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();
		// Both marker children start hidden on each spawn; OnTriggerStay2D turns them on.
		base.transform.GetChild(0).gameObject.SetActive(false);
		base.transform.GetChild(1).gameObject.SetActive(false);
		// Exactly one of the two fire objects is active, chosen by whether the bonus visuals are
		// on.
		base.transform.Find("fire").gameObject.SetActive(!LevelSystem.instance.onBonusVisually);
		base.transform.Find("fire2").gameObject.SetActive(LevelSystem.instance.onBonusVisually);
	}

	public override Vector3 MoveUpdate(float _delta, Vector3 _base)
	{
		Vector3 result;
		if (this.cinematic)
		{
			result = base.transform.position;
		}
		else
		{
			result = base.MoveUpdate(_delta, _base);
		}
		return result;
	}

	public void OnTriggerEnter2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "Player")
		{
			// Runs once per entry; staying inside only moves the markers.
			Control.instance.Transition(base.gameObject);
		}
	}

	public void OnTriggerStay2D(Collider2D _info)
	{
		if (_info.gameObject.tag == "Player")
		{
			base.transform.GetChild(0).gameObject.SetActive(true);
			// Only x is copied from the player; the marker keeps its own y and z.
			base.transform.GetChild(0).transform.position = new Vector3(_info.transform.position.x, base.transform.GetChild(0).transform.position.y, base.transform.GetChild(0).transform.position.z);
		}
		if (_info.gameObject.tag == "Satan")
		{
			base.transform.GetChild(1).gameObject.SetActive(true);
			// Child 1 is the marker for the Satan-tagged object and moves the same way.
			base.transform.GetChild(1).transform.position = new Vector3(_info.transform.position.x, base.transform.GetChild(1).transform.position.y, base.transform.GetChild(1).transform.position.z);
		}
	}
}
