/*
 * Moves the spawner left and right between random targets within plus or minus 2.8. Every 0.8
 * scaled seconds it drops a soul from y 7.77, or, with a 5 percent chance, a random power. Each
 * drop may also place bricks beside it. All timers are scaled by Control.speedMult.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject soulPrefab;
	public GameObject[] powersPrefab;
	public GameObject brickPrefab;
	
	float time = 0;
	float nextSpawn = 0;
	
	float targetPos = 0;
	float speed = 1;
	float limit = 2.8f;
	
	float baseBrickSpawn = 0;
	float doubleBrickSpawn = 0.15f;
	int coolDown = 0;
	
	void Start () {
		PrepareMove();
	}
	
	/// <summary>
	/// Picks a target x and a duration from 0.1 to 1, and sets the speed so the spawner arrives as
	/// time reaches zero. For example, going from x 0 to 2 in 0.5 gives a speed of 4.
	/// </summary>
	void PrepareMove()
	{
		time = Random.Range(0.1f,1);
		targetPos = Random.Range(-1f * limit, limit);
		speed = (targetPos - transform.position.x) / time;
	}
	
	/// <summary>
	/// After a brick, coolDown skips the brick roll on the next drop. An optional second brick
	/// always goes on the side opposite the first.
	/// </summary>
	void PossibleBrick()
	{
		if (coolDown > 0)
			coolDown --;
		else if (Random.Range(0f,1f) < baseBrickSpawn)
		{
			float posB = Random.Range(1.5f,2.5f);
			bool roll = Random.Range(0f,1f) < 0.5f;
			Instantiate(brickPrefab,transform.position + (Vector3.right * posB * (roll?1:-1)), Quaternion.identity);
			
			coolDown = 1;
		
			if (Random.Range(0f,1f) < doubleBrickSpawn)
			{
				float posB2 = Random.Range(1.5f,3f);
				Instantiate(brickPrefab,transform.position + (Vector3.right * posB2 * (!roll?1:-1)),Quaternion.identity);
			}
		}
	}
	
	void Update () {
		
		// The brick chance rises by 0.005 per scaled second, so after 100 scaled seconds a brick
		// rolls with a 50 percent chance.
		baseBrickSpawn += Time.deltaTime * 0.005f * Control.speedMult;
		
		nextSpawn -= Time.deltaTime * Control.speedMult;
		time -= Time.deltaTime * Control.speedMult;
		
		Vector3 newPosition = transform.position + Vector3.right * speed * Time.deltaTime * Control.speedMult;
		
		transform.position = newPosition;
		
		if (time <= 0)
		{
			PrepareMove();
		}
		
		if (nextSpawn <= 0)
		{
			if (Random.Range(0f,1f) < 0.05f)
				Instantiate(powersPrefab[Random.Range(0,powersPrefab.Length)],new Vector3(transform.position.x,7.77f,0),Quaternion.identity);
			else
				Instantiate(soulPrefab,new Vector3(transform.position.x,7.77f,0),Quaternion.identity);
			
			PossibleBrick();
			
			nextSpawn = 0.8f;
		}
		
	}
}
