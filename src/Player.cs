/*
 * Singleton that steers the player and applies its power-up stats. Each frame Update turns the
 * mouse into a world point and clamps its x to both the configured world edges and the screen
 * edges found in Start. While the button is held it moves the marker object there, and it eases
 * the renderer object toward the marker's x. FixedUpdate pushes the root transform along
 * m_direction at the game speed scaled by the mouse's distance. Awake must run before
 * SetPlayerStat because it records the scales that SetPlayerStat resizes from. Kill runs once and
 * shuts down visuals, physics and the game.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {


	//World Clamps
	public float m_worldEdgeLeft;
	public float m_worldEdgeRight;

	//Objects controlling transformation
	public Transform m_mousePosObj;
	public Transform m_rendererObj;
	/// <summary>
	/// CurrentTransform is the root that FixedUpdate moves forward; CurrentTransformRenderer is the
	/// renderer object that Update slides sideways and turns toward the marker.
	/// </summary>
	private Transform CurrentTransform { get; set; }
	private Transform CurrentTransformRenderer { get; set; }
	/// <summary>
	/// Target for the renderer's lerp. Its x comes from the clamped marker, and its y and z come
	/// from the renderer's own current position.
	/// </summary>
	private Vector3 GotoPos { get; set; }
	private bool IsMouseDown { get; set; }
	private bool CanJump { get; set; }
	private Vector2 MouseUpPos { get; set; }
	public Renderer m_renderer;

	//World to Screen Pos
	private float m_camZDepth = 10f;

	//Screen to World Pos
	private Vector3 m_screenToWorldEdgeLeft = Vector3.zero;
	private Vector3 m_screenToWorldEdgeRight = Vector3.zero;

	//Rules
	[Range(0, 10)] public int m_cubeLevelTest = 8; //for size
	private bool isAlive = true;
	public Vector3 m_direction = Vector3.zero;
	public float m_transitionTime = 10f;
	private int m_framesSinceMouseDown = 0;
	private int m_framesSinceMouseDownThreshold = 3;

	//Speed
	public float m_speedRatioMax = 4f;
	public float m_speedRatioMin = 1f;

	//Particle Effect
	public ParticleSystem m_pfxFlames;
	public ParticleSystem m_pfxCrash;
	public ParticleSystem m_pfxCrashSub1;
	public ParticleSystem m_pfxCrashSub2;
	public ParticleSystem m_pfxCrashSub3;
	private float m_pfxFlamesInitEmissionRate;

	//Accuracy
	public float m_rotSpeed = 1f;

	//Original scales
	private Vector3 m_originalScale = Vector2.one;
	private Vector3 m_originalISScale = Vector2.one;



	void Awake(){
		if(Instance != null){
			// Only this component is removed, so the first Player keeps the singleton.
			Destroy (this);
			return;
		}

		Instance = this;
		CurrentTransform = transform;
		IsMouseDown = false;

		if(m_rendererObj){
			CurrentTransformRenderer = m_rendererObj;
		}

		if(m_pfxFlames){
			m_pfxFlamesInitEmissionRate = m_pfxFlames.emissionRate;
		}
	    // Captured here so that each SetPlayerStat call scales from these base values rather than
	    // from the last result.
	    m_originalScale = transform.localScale;
        m_originalISScale = m_interactiveSphere.localScale;
		if(m_rendererObj)
			startYPos = CurrentTransformRenderer.position.y;
	}

    /// <summary>
    /// Doubles the game speed after 0.25 s and halves it 2 s later. The halving divides whatever
    /// m_speed holds at that moment.
    /// </summary>
    IEnumerator SpeedUp()
    {
        yield return new WaitForSeconds(.25f);
        Game.Instance.m_speed *= 2f;
        yield return new WaitForSeconds(2f);
        Game.Instance.m_speed /= 2f;
    }


	void Start(){
		CurrentTransform = transform;

		if(m_rendererObj && GameCamera.Instance){
			CurrentTransformRenderer = m_rendererObj;
			Vector3 _worldPos = CurrentTransform.position;
			// The start target x is the world x of the screen centre, using the player's z as
			// depth, plus half the renderer's width.
			_worldPos.x = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0f, CurrentTransform.position.z)).x + m_rendererObj.GetComponent<Renderer>().bounds.extents.x;
			GotoPos = _worldPos;
			m_screenToWorldEdgeLeft = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0f, CurrentTransform.position.z));
			m_screenToWorldEdgeRight = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, CurrentTransform.position.z));
		}

		if(Game.Instance){
			//Initial stat settings
			SetPlayerStat(Game.Instance.GetPlayerStats());

			//Size
			if(Game.Instance.GetPlayerStats().HasSidewaysSpeed){
				int _cubeLevel = Game.Instance.GetCubeLevel(PlayerStat.ROTA);
				_cubeLevel = m_cubeLevelTest;
				// Lowers the marker by one unit per level, so level 8 moves it 8 units down.
				Vector3 _mouseObjPosLoc = m_mousePosObj.transform.localPosition;
				_mouseObjPosLoc.y -= _cubeLevel * 1f;
				m_mousePosObj.transform.localPosition = _mouseObjPosLoc;
			}
		}
        StartCoroutine(SpeedUp());
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){


		// Copies destroyed in Awake still have this method, so they do nothing here.
		if(Instance != this){
			return;
		}

		if(!m_rendererObj){
			return;
		}

		if(Game.Instance && Game.Instance.GameOver){
			return;
		}

		// Only the press frame sets IsMouseDown, and release clears it, so IsMouseDown is true for
		// the whole hold.
		if(Input.GetMouseButtonDown(0)){
			IsMouseDown = true;
			m_framesSinceMouseDown++;
		} else if(Input.GetMouseButton(0)){
			m_framesSinceMouseDown++;
			CanJump = false;
		}

		if(Input.GetMouseButtonUp(0)){
			IsMouseDown = false;
			m_framesSinceMouseDown = 0;
			MouseUpPos = Input.mousePosition;

		}

		if(GameCamera.Instance){
			// Mouse point at m_camZDepth. In the next step a distance of 2 gives a ratio of 2/4 =
			// 0.5, and 10 gives 4/4 = 1.
			Vector3 _mousePos = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_camZDepth));
		
			//Correlate distances between mouse and player object
			float _gravRatio = Mathf.Clamp (((CurrentTransformRenderer.position - _mousePos)).magnitude, m_speedRatioMin, m_speedRatioMax) / m_speedRatioMax;
			float _dynamicSpeed = Game.Instance.m_speed * _gravRatio;

			//Particle FX
			if(m_pfxFlames){
				// Emission follows the ratio but never drops below 25. With a base rate of 100, a
				// ratio of 1 gives 70, and a ratio of 0.5 gives 20, which is raised to 25.
				m_pfxFlames.emissionRate = Mathf.Clamp (m_pfxFlamesInitEmissionRate * (_gravRatio - 0.3f), 25f, m_pfxFlamesInitEmissionRate);
			}


			Vector3 _currentObjPos = CurrentTransformRenderer.position;
			Vector3 _screenMiddle = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, _currentObjPos.y, _currentObjPos.z));

			//If screen is pressed down, grab object
			if(IsMouseDown){

				// World edges are applied first and screen edges last, so the screen edges win
				// wherever they are narrower.
				if(_mousePos.x > m_worldEdgeRight){
					_mousePos.x = m_worldEdgeRight;
				}
				if(_mousePos.x < m_worldEdgeLeft){
					_mousePos.x = m_worldEdgeLeft;
				}

				if(_mousePos.x > m_screenToWorldEdgeRight.x){
					_mousePos.x = m_screenToWorldEdgeRight.x;
				}
				if(_mousePos.x < m_screenToWorldEdgeLeft.x){
					_mousePos.x = m_screenToWorldEdgeLeft.x;
				}

				// Only the marker's x follows the mouse; its y and z stay put.
				m_mousePosObj.transform.position = new Vector3(_mousePos.x, m_mousePosObj.transform.position.y, m_mousePosObj.transform.position.z);

				_currentObjPos.x = m_mousePosObj.transform.position.x;
				GotoPos = _currentObjPos;
			} else {

				// After release the marker stays where it was left, and the target is re-clamped
				// from its x.
				_currentObjPos.x = m_mousePosObj.transform.position.x;
				if(_currentObjPos.x > m_worldEdgeRight){
					_currentObjPos.x = m_worldEdgeRight;
				}
				if(_currentObjPos.x < m_worldEdgeLeft){
					_currentObjPos.x = m_worldEdgeLeft;
				}
				if(_currentObjPos.x > m_screenToWorldEdgeRight.x){
					_currentObjPos.x = m_screenToWorldEdgeRight.x;
				}
				if(_currentObjPos.x < m_screenToWorldEdgeLeft.x){
					_currentObjPos.x = m_screenToWorldEdgeLeft.x;
				}
				GotoPos = _currentObjPos;	

			}

			//Move player towards target pos
			if(IsMouseDown){
				// While held, the step fraction is scaled by the ratio, so a far mouse is followed
				// faster. For example, 10 × 0.5 × 0.016 = 0.08 of the remaining gap per frame.
				CurrentTransformRenderer.position = Vector3.Lerp(CurrentTransformRenderer.position, GotoPos, m_transitionTime * _gravRatio * Time.deltaTime);
			} else {
				CurrentTransformRenderer.position = Vector3.Lerp(CurrentTransformRenderer.position, GotoPos, m_transitionTime * Time.deltaTime);
			}

			// Faces the renderer toward the marker, which tilts it as it slides.
			CurrentTransformRenderer.LookAt(m_mousePosObj.transform.position);
		}

	}

	/// <summary>
	/// Fixed update.
	/// </summary>
	public void FixedUpdate(){

		if(Instance != this){
			return;
		}

		if(!m_rendererObj){
			return;
		}

		if(Game.Instance && Game.Instance.GameOver){
			return;
		}

		// The ratio below needs the camera to read the mouse.
		if(!GameCamera.Instance){
			return;
		}
	

		Vector3 _mousePos = GameCamera.Instance.GetComponent<Camera>().ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_camZDepth));

		//Correlate distances between mouse and player object
		float _gravRatio = Mathf.Clamp (((CurrentTransformRenderer.position - _mousePos)).magnitude, m_speedRatioMin, m_speedRatioMax) / m_speedRatioMax;
		float _dynamicSpeed = Game.Instance.m_speed * _gravRatio;

		// Translate works in local space by default. A zero m_direction normalises to zero and
		// gives no motion, and inside FixedUpdate Time.deltaTime gives the fixed step.
		CurrentTransform.Translate (m_direction.normalized * _dynamicSpeed * Time.deltaTime);
	}

	public void Kill(){

		// The isAlive guard makes any repeat call do nothing.
		if(isAlive){
		isAlive = false;

		if(m_pfxCrash){
			m_pfxCrash.gameObject.SetActive(true);
		}
		if(m_pfxFlames){
			m_pfxFlames.enableEmission = false;
		}

		GlobalGameGUI.Instance.ActivateEndScreen(1f);

		if(Game.Instance){
			Game.Instance.EndGame();
		}

		if(m_rendererObj && m_rendererObj.GetComponent<Renderer>()){
			m_rendererObj.GetComponent<Renderer>().enabled = false;
		}
		if(m_renderer){
			m_renderer.enabled = false;
		}

		// Making the body kinematic stops physics from moving it after the crash.
		if(GetComponent<Rigidbody>()){
			GetComponent<Rigidbody>().isKinematic = true;
		}
	}
	}


	//Powerups
	public Transform m_interactiveSphere;

	/// <summary>
	/// Set by the first Awake; Update, FixedUpdate and PlayerCollision compare against it.
	/// </summary>
	public static Player Instance { get; set; } //Singleton



	//Stats
	public enum PlayerStat {
		BLUE = 0,
		MAGI = 1,
		FAST = 2,
		ROTA = 3,
		BLAK = 4
	}
	
	/// <summary>
	/// Display name for a stat; a value outside the enum falls back to "BLUE". MAGI shows as "PULL"
	/// and ROTA as "AGILE".
	/// </summary>
	public static string GetCubeName(PlayerStat a_stat){
		string _name = "BLUE";
		
		switch(a_stat){
		case  PlayerStat.BLUE:
			_name = "BLUE";
			break;
		case  PlayerStat.MAGI:
			_name = "PULL";
			break;
		case  PlayerStat.FAST:
			_name = "FAST";
			break;
		case  PlayerStat.ROTA:
			_name = "AGILE";
			break;
		case  PlayerStat.BLAK:
			_name = "BLAK";
			break;
		}
		
		return _name;
	}

    public  Color m_colBlue = Color.white;
    public  Color m_colGreen = Color.white;
    public  Color m_colRed  = Color.white;
    public  Color m_colPurple   = Color.white;
    public  Color m_colBlack = Color.white;

    public  Texture m_texColBlue = null;
    public  Texture m_texColGreen = null;
    public  Texture m_texColRed = null;
    public  Texture m_texColPurple = null;
    public  Texture m_texColBlack = null;

	float startYPos;
	/// <summary>
	/// Applies each power-up using m_cubeLevelTest as its level, then passes the stats to Game.
	/// Scale and sphere are reset when their power-up is absent, so a later call undoes earlier
	/// shape changes.
	/// </summary>
	public void SetPlayerStat(PlayerPowerUps ppu, int a_level = -1){
       
        int cubeLvTest = m_cubeLevelTest;


        bool _hasShrink = false;
        bool _hasMagnet = false;

        if (ppu.HasForwardSpeed) 
        {
            // Adds 0.15 per level, so level 8 adds 1.2. This is added again on every call.
            Game.Instance.m_speed +=  cubeLvTest * .15f;
        }
		
		if(ppu.HasMagnet){
			m_interactiveSphere.gameObject.SetActive(true);
			Vector3 _originalISScale = m_originalISScale;
			// The sphere grows by the level on each axis, so a base scale of 1 becomes 9 at level
			// 8.
			_originalISScale.x += cubeLvTest;
			_originalISScale.y += cubeLvTest;
			_originalISScale.z += cubeLvTest;
			m_interactiveSphere.localScale = _originalISScale;
            _hasMagnet = true;
		}

		if(ppu.HasShrink){
			Vector3 _originalScale = m_originalScale;
			float _startSize = 20;

			// Each level removes 1/20 of the base size, so level 8 leaves 0.6 of the original
			// scale.
			float _xPerLevel = m_originalScale.x / _startSize;
			float _yPerLevel = m_originalScale.y / _startSize;
			float _zPerLevel = m_originalScale.z / _startSize;
			_originalScale.x -= (_xPerLevel * cubeLvTest);
			_originalScale.y -= (_yPerLevel * cubeLvTest);
			_originalScale.z -= (_zPerLevel * cubeLvTest);
			transform.localScale = _originalScale;

            _hasShrink = true;
		}
        
	  	if (!_hasShrink)
        {
            transform.localScale = m_originalScale;
        }
        if (!_hasMagnet)
        {
            m_interactiveSphere.gameObject.SetActive(false);
        }

		if(Game.Instance){
			// Game receives the same stats after the local effects are applied.
			Game.Instance.SetPlayerStat(ppu);
		}
	}
}
