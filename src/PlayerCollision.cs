/*
 * Singleton that handles the player's jumping and contacts. When jumping is enabled, Update casts
 * a ray down from the player and applies an impulse on mouse release if anything is hit within
 * range. Collisions and triggers search up the other object's hierarchy for an ObjBase and kill
 * the player once if it cannot be touched. Triggers also count passed stages and collect stars.
 * Both contact handlers do nothing while crashes are switched off for debugging or after game
 * over.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour {

	private bool m_canJump;
	public bool m_jumpEnabled;
	public Vector3 m_jumpForce = Vector3.zero;
	public float m_jumpCheckDist = 1f;

	private bool isAlive = true;



	public static PlayerCollision Instance { get; set; } //Singleton

	private int m_solidObjsHit;
	
	void Awake(){
		if(Instance != null){
			// Only the duplicate component is removed; the first instance stays the singleton.
			Destroy (this);
			return;
		}
		
		Instance = this;
	}

	void Update(){
		if(Instance != this){
			return;
		}

		if(m_jumpEnabled){
			m_canJump = false;

			// Any hit within m_jumpCheckDist below the player's position counts as ground.
			RaycastHit[] _hit = Physics.RaycastAll(Player.Instance.transform.position, Vector3.down, m_jumpCheckDist);
			if(_hit.Length > 0){
				m_canJump = true;
			}

			if(Input.GetMouseButtonUp (0)){
				if(m_canJump){
		            // The impulse is in the player's local frame, so m_jumpForce follows its
		            // rotation.
		            Player.Instance.GetComponent<Rigidbody>().AddRelativeForce (m_jumpForce, ForceMode.Impulse);
				}
			}
		}
	}

	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="a_obj">Object the player collides with.</param>
	void OnCollisionEnter(Collision a_obj){
		if (isAlive) {
						if (Instance != this) {
								return;
						}

						if (Game.Instance) {
								if (Game.Instance.m_debugCrashOff) {
										return;
								}
				
								if (Game.Instance.GameOver) {
										return;
								}
						}

						// The nearest ObjBase on the hit object or its parents decides the crash;
						// objects without one are ignored.
						ObjBase _objBase = FindParentObj (a_obj.gameObject);
						if (_objBase && !_objBase.CanTouch () && Player.Instance) {
								Player.Instance.Kill ();
								isAlive = false;
						}

				}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="a_obj">Object the player collides with.</param>
	void OnTriggerEnter(Collider a_obj){
		if (isAlive) {
						if (Instance != this) {
								return;
						}

						if (Game.Instance) {
								if (Game.Instance.m_debugCrashOff) {
										return;
								}
				
								if (Game.Instance.GameOver) {
										return;
								}
				
								// The stage count updates before the kill check, so a pass still
								// counts on the frame of a crash.
								if (a_obj.GetComponent<StagePassed>()) {
										Game.Instance.UpdateStageCount (true);
								}
						}

						ObjBase _objBase = FindParentObj (a_obj.gameObject);
						if (_objBase && !_objBase.CanTouch () && Player.Instance) {
								Player.Instance.Kill ();
								isAlive = false;
						}
				
						if (a_obj.GetComponent<ObjStar>()) {
								a_obj.GetComponent<ObjStar>().Collect();
						}

				}

	}

	/// <summary>
	/// Finds the parent OBJ.
	/// </summary>
	/// <returns>The parent object.</returns>
	/// <param name="a_obj">A object.</param>
	public ObjBase FindParentObj(GameObject a_obj){
		// Checks the object itself first, then recurses upward; it returns null once it reaches
		// the root without finding one.
		if(a_obj.GetComponent<ObjBase>()){
			return a_obj.GetComponent<ObjBase>();
		}

		if(a_obj.transform.parent){
			return FindParentObj(a_obj.transform.parent.gameObject);
		}
		return null;
	}
}
