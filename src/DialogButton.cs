/*
 * Turns a sprite with a collider into a touch button. Each frame Update casts a ray from the HUD
 * camera through the pointer. A press on the button's own collider selects it, shrinks it with
 * iTween and shows texture2. A release restores the scale and texture1, and raises
 * TouchDown_Click_Event only if the release ray hits the same transform. Start first stretches the
 * button for the screen aspect and only then records the resting scale that the animations return
 * to.
 */
using UnityEngine;

public class DialogButton : MonoBehaviour {
    public int Tagging;
    public event System.Action<GameObject> TouchDown_Click_Event;

	private bool isActive =true;
	public Sprite texture1,texture2;
	private bool isTouchDown;
	public bool hasTexture;
	private bool disabled;
	private SpriteRenderer render;
	/// <summary>
	/// When left empty, Start looks up the object tagged "HUDCamera", which must exist and carry a
	/// Camera.
	/// </summary>
	public Camera cam;

	/// <summary>
	/// Amounts subtracted from the resting scale while pressed; with a resting scale of 1 the
	/// button shrinks to 0.5 on each axis.
	/// </summary>
	public float offsetX = 0.5f;
	public float offsetY = 0.5f;
	private Transform selected;
	private float px, py;
	
	public bool MultiresPosition =true;
	public bool MultiresScale =true;
	/// <summary>
	/// Reference resolution for makeMultiresolution; at exactly 960x640 its factor is 1 and nothing
	/// changes.
	/// </summary>
	public int DefaultScreenHeight= 640;
	public int DefaultScreenWidth= 960;

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		if(cam ==null){
			cam = GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		}
	   
	   if(MultiresScale && MultiresPosition){
			makeMultiresolution(true,true);
		}else if(MultiresPosition){
			makeMultiresolution(false,true);
		}else if(MultiresScale){
			makeMultiresolution(true,false);
		}
	   
	   // Captured after makeMultiresolution so the press and release animations return to the
	   // adjusted scale, not the prefab's.
	   px = transform.localScale.x;
	   py = transform.localScale.y;
	   render=gameObject.GetComponent<SpriteRenderer>();
	}
	
	/// <summary>
	/// Gates all input handling in Update; unlike SetDisable, an inactive button does not even
	/// track a press. This is separate from GameObject.SetActive.
	/// </summary>
	public void SetActive(bool s){
		isActive=s;
	}
	
	public bool GetActive(){
		return isActive;
	}
	
	public void SetDisable(bool s){
		disabled=s;
	}
	
	public bool isDisabled(){
		return disabled;
	}
	
	public void Normal(){
		if(hasTexture)
			render.sprite=texture1;
	}
	
	public void Selected(){
		if(hasTexture)
		    render.sprite=texture2;
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Input.GetMouseButtonDown(0)){
				// The ray reaches 100 units, so the collider must lie within that distance of the
				// HUD camera.
				if(Physics.Raycast(ray, out hit, 100) && hit.collider.transform == transform){
					selected=transform;
					isTouchDown=true;
					if(!disabled){
						if(hasTexture)
							render.sprite=texture2;
						iTween.ScaleTo(gameObject, iTween.Hash("x", px-offsetX, "y", py-offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
			}
			// Dragging off the button stops the re-scale, but releasing still clears the
			// selection. A disabled button skips the animation and fires no event.
			if(Input.GetMouseButton(0) && selected && !disabled){
				if (Physics.Raycast(ray, out hit, 100) && selected == hit.collider.transform ){
					if(isTouchDown){
						if(hasTexture)
							render.sprite=texture2;
						iTween.ScaleTo(gameObject, iTween.Hash("x", px-offsetX, "y", py-offsetY, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}else{
						iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					}
				}
			}else if(Input.GetMouseButtonUp(0) && selected){
				if(isTouchDown){
					isTouchDown=false;
					if(!disabled)
						iTween.ScaleTo(gameObject, iTween.Hash("x", px, "y", py, "time", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
					if(hasTexture)
						render.sprite=texture1;
				}
				// A click needs both press and release on this button; releasing elsewhere
				// restores the look but raises nothing.
				if(!disabled && Physics.Raycast(ray, out hit, 100) && TouchDown_Click_Event != null)
				if (selected == hit.collider.transform)
					TouchDown_Click_Event(gameObject);
				
				selected=null;
			}
		}
	}
	
	Rect createRect(){ //Unused.
		return new Rect(cam.WorldToScreenPoint(transform.position).x-(Utils.getX(render.sprite.rect.width))/2,
			      Screen.height-cam.WorldToScreenPoint(transform.position).y-(Utils.getY(render.sprite.rect.height))/2,
			      Utils.getX(render.sprite.textureRect.width),
			      Utils.getY(render.sprite.textureRect.height));
		
	}
	
	/// <summary>
	/// Multiplies the x scale and x position by (640/960)·(width/height), taken from the default
	/// size fields. Example: on a 1280x720 screen with x scale 1, the factor is 0.667·1.778 ≈
	/// 1.185. The y scale and y position are left as they are. The parameters shadow the fields of
	/// the same names, so the call's arguments decide.
	/// </summary>
	public void makeMultiresolution(bool MultiresScale,bool MultiresPosition){
		float screenWidth=Screen.width;
		float screenHeight=Screen.height;
		
		float scale_X=transform.localScale.x;
		float scale_Y=transform.localScale.y;
		
		float _scale_X=scale_X*DefaultScreenHeight/DefaultScreenWidth*screenWidth/screenHeight;
		float _scale_Y=scale_Y*DefaultScreenWidth/DefaultScreenHeight*screenWidth/screenHeight;
		
		if(MultiresScale)
			transform.localScale=new Vector3(_scale_X,transform.localScale.y,transform.localScale.z);

		if(MultiresPosition)	
		{
		var _position_X=transform.localPosition.x*DefaultScreenHeight/DefaultScreenWidth*screenWidth/screenHeight;
		transform.localPosition=new Vector3( _position_X,transform.localPosition.y,transform.localPosition.z);
		}
	}


}
