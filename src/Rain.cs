/*
 * Spawns a drop prefab on a timer at x = Control.limit + 0.5 and a random height 1 to 3 units
 * above Background.instance.up, picking fire or ice at even odds when both are on.
 */
using UnityEngine;

public class Rain : MonoBehaviour 
{
	public	static	float	speed	=	4;

	public	GameObject	fireDrop;
	public	GameObject	iceDrop;

	public	static	Rain	instance;

	float	time;
	bool	fire	=	true;
	bool	ice	=	true;

	float	quantity	=	2;

	void Start () 
	{
		instance	=	this;
	}

	void Update ()
	{
		// With quantity 2, time falls from 1 to 0 in two seconds.
		time	-=	Time.deltaTime	/	quantity;

		if(time	<=	0)
		{
			time	=	1;

			GameObject	drop	=	fireDrop;

			if(!fire)	drop	=	null;

			if(ice)
			{				
				if(fire)
				{
					drop	=	Random.Range(0f,1f)	<	0.5f	?	fireDrop	:	iceDrop;
				}else
				{
					drop	=	iceDrop;
				}

				float	x	=	(Control.limit	+	0.5f)	*	1f;
				float	y	=	Random.Range(Background.instance.up	+	1f,	Background.instance.up	+	3f);
				
				Vector3	pos	=	new	Vector3(x,	y,	0);
				
				GameObject.Instantiate(drop, pos, Quaternion.identity);
			}
		}
	}
}
