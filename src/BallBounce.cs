/*
 * Simulates a one-dimensional bouncing ball. FixedUpdate integrates the height py under gravity,
 * plus a spring force below ground. Update writes the height, clamped at ground, to the transform
 * and drives a MegaStretch squash from the depth below ground.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BallBounce : MonoBehaviour {

	public float radius = 1.0f;
	public float spring = 10.0f;
	public float ground;
	public float py = 1.0f;
	public float vel;
	public float mass = 1.0f;
	public float timescale = 1.0f;
	
	void FixedUpdate() 
	{
		float dt = Time.fixedDeltaTime * timescale;
		
		float accel = -9.81f;
	
		if(py < ground) 
		{
			// The spring force grows with depth. With spring 10, mass 1 and py 0.5 below ground,
			// this adds 5 upward, so net acceleration is -4.81.
			accel += spring * (ground - py) / mass;
		}
	
		vel += accel * dt;
	
		py += vel * dt;
	}

	private MegaStretch mod;
	private MegaModifyObject modobj;

	void Update()
	{
		if(!mod)
		{
			mod = GetComponent<MegaStretch>();
			modobj = GetComponent<MegaModifyObject>();
		}

		if(mod)
		{
			Vector3 p = transform.position;

			float h = py - ground;

			if(h > 0)
				h = 0;

			float y = py;

			if(y < ground)
				y = ground;

			if(mod.amount == 0 && h == 0)
			{
				modobj.enabled = false;
			}
			else
			{
				modobj.enabled = true;
			}
			
			// h is never positive, so the squash amount is zero or negative. With h -0.5 and
			// radius 1 it is -0.5.
			mod.amount = h / radius;

			p.y = y;

			transform.position = p;
		}
	}
}
