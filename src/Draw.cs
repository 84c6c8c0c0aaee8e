/*
 * Moves a brush object across this object's surface while the mouse is held or a finger touches
 * the screen, and triggers a paint update each frame there is a hit. Start must run first: it
 * finds the object tagged "Bresh" and the TexturePaintInfluenceActor on it or its children. Each
 * frame, Update casts a ray from the main camera through the input position against this object's
 * own collider. On a hit, it puts the brush at the hit point, turns it to the surface normal, and
 * sends ForceColorUpdate while the actor's addColor flag is on. Two midpoint-circle routines also
 * write breshColor into mainTextire.
 */
using UnityEngine;

public class Draw : MonoBehaviour {

	[HideInInspector]
	Texture2D
			mainTextire;
	Color[] breshUV;
	Color[] texturUV;
	int BrushRadius=3;
	Color
			breshColor=Color.white;
	GameObject Bresh;
	private TexturePaintInfluenceActor
		paintScriptObject;
	// Use this for initialization
	void Start () {
	
		// FindGameObjectWithTag returns null when no object has the tag, so the next line needs a
		// "Bresh" object in the scene.
		Bresh = GameObject.FindGameObjectWithTag ("Bresh");
		paintScriptObject = Bresh.GetComponentInChildren<TexturePaintInfluenceActor>();

	}
	


	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButton(0) || (Input.touchCount>=1))
		{
			
			Vector2 inputPos;
			// A touch wins over the mouse when both are present, and only the first touch is used.
			if (Input.touchCount!=0) {
				inputPos=Input.touches[0].position;
			}
			else {
				inputPos=Input.mousePosition;
			}

			Ray ray = Camera.mainCamera.ScreenPointToRay(
			inputPos);
			RaycastHit hit;
			
			// collider.Raycast tests only this object's own collider, so a ray that hits other
			// objects paints nothing.
			if (collider.Raycast(ray, out hit, Mathf.Infinity))
			{
				Bresh.transform.position=hit.point;
				// FromToRotation maps world up onto the hit normal, so the brush's local up axis
				// points out of the surface.
				Bresh.transform.rotation=Quaternion.FromToRotation(Vector3.up,hit.normal);
				// SendMessage calls ForceColorUpdate on this GameObject's components straight
				// away, so addColor is true only during that call and is false again before the
				// next frame.
				paintScriptObject.colorDetails.addColor=true;
				gameObject.SendMessage ("ForceColorUpdate");
				paintScriptObject.colorDetails.addColor=false;
			}
		}
		
	}
	/// <summary>
	/// Draws a filled disc. The midpoint loop walks one octant, and for each of the eight mirrored
	/// points it fills a row from that point back to column x0. For radius 2 the rows y0±2 get
	/// width 1 and the rows y0±1 and y0 get width 2 each side. The loops stop at x0 because each
	/// one starts on the side of x0 that its step moves away from. Apply runs once, after the loop.
	/// </summary>
	void DrawCircle(int x0, int y0, int radious) {
		
		Color[] cols=mainTextire.GetPixels (0,0, mainTextire.width,mainTextire.height) ;
		int x = radious;
		int y = 0;
		
		
		
		int err = 1 - x;
		
		while (x >= y)
		{
			int q=0;
			mainTextire.SetPixel(x + x0, y +y0, breshColor);
			for ( q = x+x0; q != x0; q--)
				mainTextire.SetPixel( q, y +y0, breshColor);
			
			mainTextire.SetPixel( x0, y +y0, breshColor);
			
			mainTextire.SetPixel(y + x0, x +y0, breshColor);
			for (q = y+x0; q != x0; q--)
				mainTextire.SetPixel( q, x +y0, breshColor);
			
			mainTextire.SetPixel( x0, x + y0, breshColor);
			mainTextire.SetPixel(-x + x0, y +y0, breshColor);
			for ( q = -x+ x0; q != x0; q++)
				mainTextire.SetPixel(q, y +y0, breshColor);
			
			mainTextire.SetPixel( x0, y +y0, breshColor);
			
			
			
			mainTextire.SetPixel(-y + x0, x +y0, breshColor);
			for (q = -y+x0; q != x0; q++)
				mainTextire.SetPixel( q, x +y0, breshColor);
			
			mainTextire.SetPixel( x0, x + y0, breshColor);
			
			
			
			
			
			mainTextire.SetPixel(-x + x0, -y +y0, breshColor);
			for ( q = (-x + x0); q != x0; q++)
				mainTextire.SetPixel( q, -y + y0, breshColor );
			
			mainTextire.SetPixel(x0, -y + y0, breshColor);
			
			mainTextire.SetPixel(-y + x0, -x +y0, breshColor);
			for ( q = -y + x0; q != x0; q++)
				mainTextire.SetPixel(q, -x + y0, breshColor);
			
			mainTextire.SetPixel(x0, -x +y0, breshColor);
			
			
			mainTextire.SetPixel( (x + x0), (-y +y0), breshColor);
			for (q= (x +x0); q != x0; q--)
				mainTextire.SetPixel( q, -y + y0, breshColor);
			
			mainTextire.SetPixel(x0, -y +y0, breshColor);
			
			mainTextire.SetPixel(y + x0, -x + y0, breshColor);
			for ( q = y+x0 ; q != x0; q--)
				mainTextire.SetPixel(q, -x + y0, breshColor);
			mainTextire.SetPixel( x0, -x +y0, breshColor);
			
			y++;
			// err is the midpoint decision value. A negative err keeps x; otherwise x steps in.
			// Radius 2: err starts at -1, becomes 2 after y=1, then x drops to 1 and the loop ends
			// at y=2.
			if (err<0)
				err+=2 * y + 1;
			else
			{
				x--;
				err+=2 * (y - x + 1);
			}
		}
		mainTextire.Apply ();
	}
	
	/// <summary>
	/// Draws only the outline. f is the decision value, and ddF_x and ddF_y are its running
	/// increments. For radius 3 the octant points are (3,0), (3,1) and (2,2), and each one is
	/// mirrored eight ways.
	/// </summary>
	void rasterCircle(int x0, int y0, int radius)
	{
		int f = 1 - radius;
		int ddF_x = 1;
		int ddF_y = -2 * radius;
		int x = radius;
		int y = 0;
		
		mainTextire.SetPixel(x0, y0 + radius, breshColor);
		mainTextire.SetPixel(x0, y0 - radius, breshColor);
		mainTextire.SetPixel(x0 + radius, y0, breshColor);
		mainTextire.SetPixel(x0 - radius, y0, breshColor);
		
		while(y < x)
		{
			if(f > 0) 
			{
				x--;
				ddF_y += 2;
				f += ddF_y;
			}
			y++;
			ddF_x += 2;
			f += ddF_x;    
			mainTextire.SetPixel(x0 + x, y0 + y, breshColor);
			mainTextire.SetPixel(x0 - x, y0 + y, breshColor);
			mainTextire.SetPixel(x0 + x, y0 - y, breshColor);
			mainTextire.SetPixel(x0 - x, y0 - y, breshColor);
			mainTextire.SetPixel(x0 + y, y0 + x, breshColor);
			mainTextire.SetPixel(x0 - y, y0 + x, breshColor);
			mainTextire.SetPixel(x0 + y, y0 - x, breshColor);
			mainTextire.SetPixel(x0 - y, y0 - x, breshColor);
	
			// Apply sits inside the loop, so the texture is uploaded after every step.
			mainTextire.Apply ();
		}
	}
	
}
