/*
 * Simulates simple 2D particles and draws each one as a quad through the UISprite fill callback.
 * Particle2D asks its point emitter for new particles at a fixed rate, moves live particles along
 * their direction and recycles expired ones. UIParticle2D advances that simulation in each OnFill
 * and writes four vertices, UVs and colors per particle.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneParticle {
	public Vector2 position;
	public Vector2 direction;
	public Vector2 scale;
	public Color color;
	public float speed;
	public Vector2 aspeed;
	public float lifetime;
	public float rotation;
	public float size;
}

public class Emitter {
	public Vector2 pos;
	public int rate;
	protected float mSaveTime = 0.0f;
	/// <summary>
	/// Accumulates frame time and emits one particle per 0.1 s interval: with 0.25 s saved it emits
	/// two and keeps 0.05 s for the next call.
	/// </summary>
	public int Emits(ref LinkedList<OneParticle> particles) {
		rate = 10;
		float duringTime = 1.0f / (float)rate;
		mSaveTime += Time.deltaTime;
		int emits = 0;
		while (mSaveTime > duringTime) {
			particles.AddLast(new LinkedListNode<OneParticle>(Emit()));
			mSaveTime -= duringTime;
			++emits;
		}
		return emits;
	}
	/// <summary>
	/// The base version returns null; subclasses supply the particle.
	/// </summary>
	protected virtual OneParticle Emit() {
		return null;
	}
}

public class Point_Emitter : Emitter {
	/// <summary>
	/// Creates a particle at the emitter position with a random normalized direction, speed 1,
	/// lifetime 5 s, size 1 and white color.
	/// </summary>
	protected override OneParticle Emit() {
		OneParticle p = new OneParticle();
		p.speed = 1.0f;
		p.position = pos;
		p.direction.x = Random.Range(-1f, 1f);
		p.direction.y = Random.Range(-1f, 1f);
		p.direction.Normalize();
		p.lifetime = 5.0f;
		p.size = 1.0f;
		p.color = Color.white;
		return p;
	}
}

public class Particle2D {
	public LinkedList<OneParticle> particles {
		get { return mParticles; }
	}

	private LinkedList<OneParticle> mParticles = new LinkedList<OneParticle>();
	/// <summary>
	/// Always returns true.
	/// </summary>
	public bool IsAlive() {
		return true;
	}
	public void EmitForce(float force, int number) {
		for (int i = 0; i < number; ++i) {
			
		}
	}
	/// <summary>
	/// Pool of detached nodes taken from expired particles.
	/// </summary>
	LinkedList<OneParticle> mBackParticles = new LinkedList<OneParticle>();
	private LinkedListNode<OneParticle> CreateParticle() {
		LinkedListNode<OneParticle> p;
		if (mBackParticles.Count != 0) {
			p = mBackParticles.First;
			mBackParticles.RemoveFirst();
		} else {
			p = new LinkedListNode<OneParticle>(new OneParticle());
		}
		return p;
	}

	private void GiveBackParticle(LinkedListNode<OneParticle> particle) {
		mBackParticles.AddLast(particle);
	}
	public float gravity = 9.8f;
	Point_Emitter mEmitter = new Point_Emitter();
	public void Update() {
		int emits = mEmitter.Emits(ref mParticles);
		// Drops one pooled node for each new particle, for as long as the pool lasts.
		for (int i = 0; i < emits && mBackParticles.Count != 0; ++i) {
			mBackParticles.RemoveFirst();
		}
		LinkedListNode<OneParticle> p = mParticles.First;
		LinkedListNode<OneParticle> np = mParticles.Last;
		while (p != null) {
			// The next node is saved first, then the expired node is unlinked before it moves to
			// the pool, since a node can belong to only one LinkedList.
			if (p.Value.lifetime <= 0) {
				LinkedListNode<OneParticle> tn = p.Next;
				mParticles.Remove(p);
				GiveBackParticle(p);
				p = tn;
				continue;
			}
			// Lifetime counts down by frame time, and position moves by speed times direction per
			// second.
			p.Value.lifetime -= Time.deltaTime;
			p.Value.position += p.Value.speed * p.Value.direction * Time.deltaTime;
			p = p.Next;
		}
	}

}

[ExecuteInEditMode]
public class UIParticle2D : UISprite {

	private Particle2D mParticle = new Particle2D();

	void Start () {
		
	}
	public override bool OnUpdate () {
		base.OnUpdate();
		return true;
	}
	/// <summary>
	/// Steps the simulation once per fill, then emits one quad per particle.
	/// </summary>
	public override void OnFill (BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) {
		if (mParticle.IsAlive()) {
			mParticle.Update();
			Vector2 outerUVLT = new Vector2(mOuterUV.xMin, mOuterUV.yMin);
			Vector2 outerUVRB = new Vector2(mOuterUV.xMax, mOuterUV.yMax);
			Vector2 outerUVRT = new Vector2(outerUVRB.x, outerUVLT.y);
			Vector2 outerUVLB = new Vector2(outerUVLT.x, outerUVRB.y);
			foreach (OneParticle p in mParticle.particles) {
				// nn is a half-size vector along the rotation, and tn is its in-plane
				// perpendicular at the same length; the corners are ±(tn+nn) and ±(tn−nn). With
				// rotation 0 and size 1 these are (0.5,−0.5), (−0.5,−0.5), (−0.5,0.5) and
				// (0.5,0.5), a unit square around the particle.
				float x = Mathf.Cos(p.rotation);
				float y = Mathf.Sin(p.rotation);
				x *= p.size * 0.5f;
				y *= p.size * 0.5f;
				
				Vector3 nn = new Vector3(x, y, 0);
				Vector3 tn = Vector3.Cross(nn, new Vector3(0, 0, 1));
				tn.Normalize();
				tn *= p.size * 0.5f;
				
				Vector3 center = tn + nn; 
				Vector3 center2 = tn - nn;
				
				verts.Add(new Vector3(center.x + p.position.x, center.y + p.position.y, 0));
				verts.Add(new Vector3(center2.x + p.position.x, center2.y + p.position.y, 0));
				verts.Add(new Vector3(-center.x + p.position.x, -center.y + p.position.y, 0));
				verts.Add(new Vector3(-center2.x + p.position.x, -center2.y + p.position.y, 0));  
				
				uvs.Add(outerUVRT); 
				uvs.Add(outerUVLT); 
				uvs.Add(outerUVLB); 
				uvs.Add(outerUVRB); 
				
				// Each vertex uses the widget's color, not the particle's.
				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
				cols.Add(color);
			}
		}
	}
}
