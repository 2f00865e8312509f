/*
 * Plays a two-sided booster ray: StartAnimation sends left and right end particle objects and
 * sprite objects toward two target points, picks the sprite and rotations from the booster type,
 * and plays diagonal particles for meat. The trail width is held during the travel. When the
 * longer of the two end tweens completes, animateAlpha fades both trails in two steps and then
 * destroys the game object. Start sets the trail sorting orders before any animation. Passing
 * eNone to StartAnimation only deactivates the object.
 */
using Almevia;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
 
public class RYRayEffect : MonoBehaviour
{
	public ParticleSystem centerBlast;
	public ParticleSystem particleLeft;
	public ParticleSystem particleRight;
	public ParticleSystem particleLeftDia;
	public ParticleSystem particleRightDia;
	public GameObject leftEndTrailParticle;
	public GameObject rightEndTrailParticle;
	public GameObject leftEndTrailParticleDia;
	public GameObject rightEndTrailParticleDia;
	public GameObject leftChilly;
	public GameObject rightChilly;
	public SpriteRenderer leftChillyRenderer;
	public SpriteRenderer rightChillyRenderer;

	public TrailRenderer leftTrail;
	public TrailRenderer rightTrail;
	public TrailRenderer[] trails;

	[SerializeField]private RYBoosterLines mBoosterLines = null;
	public ParticleSystem[] mAdditionalParticleSystems=null;

	[SerializeField]private ParticleSystem leftSplash=null;
	[SerializeField]private ParticleSystem rightSplash = null;
	/// <summary>
	/// Seconds value that nothing in this class reads.
	/// </summary>
	private float destroyTime = 5f;

	 



	/// <summary>
	/// The main trails get order 19 and the extra trails get 21, so the extra trails draw above the
	/// two main ones.
	/// </summary>
	void Start()
	{
	
		leftTrail.sortingOrder = 19;// can't use static values for collectible trail otherwise if multiple collectibles trails are present then they overlap into each other, so using static values is useless here 
		rightTrail.sortingOrder = 19;// can't use static values for collectible trail otherwise if multiple collectibles trails are present then they overlap into each other, so using static values is useless here 
		leftTrail.Clear ();
		rightTrail.Clear ();
		if (trails != null)
		{
			for (int i = 0; i < trails.Length; i++)
			{
				if (trails[i] != null)
				{
					trails[i].sortingOrder = 21;
				}
			}
		}
	}
	/// <summary>
	/// Maps an ingredient type to a color; any type not listed, such as eNone, returns transparent
	/// black (0,0,0,0). For example, eSpices gives (190/255, 92/255, 47/255), about (0.745, 0.361,
	/// 0.184).
	/// </summary>
	Color getDarkColorByType(IngredientsType type){

		Color color=new Color(0,0,0,0);
		
		switch (type) {
		case IngredientsType.eMeat:
			color=new Color (245f/255f, 115f/255f, 136f/255f);
			break;
		case IngredientsType.eFruits:
			color=Color.red;
					
			break;
		case IngredientsType.eMilkProducts:
			color=Color.yellow;
					
					break;
		case IngredientsType.eSpices:
			color=new Color (190f/255f, 92f/255f, 47f/255f);
			break;
		case IngredientsType.eVeggies:
			color=Color.green;
			break;
	
		case IngredientsType.eStar:
			color=Color.cyan;
			break;

		case IngredientsType.eBroomStick:
			color=new Color (245f/255f, 115f/255f, 136f/255f);
			break;
		case IngredientsType.eItem:
			color=Color.green;
			break;
		}
		return color;

		
	}

	/// <summary>
	/// The tween runs from 0.75 to 0.75, so changeWidth keeps both trails at width 0.75 on every
	/// update for the given duration.
	/// </summary>
	void animateWidth(float time){
		DOTween.To(changeWidth,0.75f,0.75f,time).SetEase(Ease.Linear);
	}
	/// <summary>
	/// The fade goes from alpha 1 to 0.4 over the given time, then from 0.4 to 0 over 0.5 s, then
	/// destroys the object. With the 0.8 s that StartAnimation passes, the full fade lasts 1.3 s.
	/// </summary>
	void animateAlpha(float fromAlpha,float toAlpha,float time){

		DOTween.To(changeAlpha,1f,0.4f,time).OnComplete(()=>{
			DOTween.To(changeAlpha,0.4f,0f,0.5f).OnComplete(()=>{
			Destroy(this.gameObject);
			});
		});

	
	}

	/// <summary>
	/// Only the alpha of the start and end colors on both trails changes; RGB is read back and
	/// kept.
	/// </summary>
	void changeAlpha(float val){

		Color endColor=leftTrail.endColor;
		endColor.a=val;
		leftTrail.endColor=endColor;

		endColor=rightTrail.endColor;
		endColor.a=val;
		rightTrail.endColor=endColor;

		endColor=rightTrail.startColor;
		endColor.a=val;
		rightTrail.startColor=endColor;
		endColor=leftTrail.startColor;
		endColor.a=val;
		leftTrail.startColor=endColor;

	}


	 


	void changeWidth(float val){
		 
		leftTrail.startWidth=val;
		rightTrail.startWidth=val;
		leftTrail.endWidth=val;
		rightTrail.endWidth=val;

	}
	public float TESTWIDTH;
	/// <summary>
	/// Pressing K sets both trails to TESTWIDTH, overriding any width the tween is applying.
	/// </summary>
	public void Update(){
		if(Input.GetKeyDown(KeyCode.K)){
			
			leftTrail.startWidth=TESTWIDTH;
			rightTrail.startWidth=TESTWIDTH;
			leftTrail.endWidth=TESTWIDTH;
			rightTrail.endWidth=TESTWIDTH;
		}
	}

	/// <summary>
	/// Brighter counterpart of getDarkColorByType: eFruits and eVeggies get custom shades here
	/// instead of Color.red and Color.green, while unlisted types still return (0,0,0,0).
	/// </summary>
	Color getColorByType(IngredientsType type){

		Color color=new Color(0,0,0,0);

		switch (type) {
		case IngredientsType.eMeat:
			color=new Color (245f/255f, 115f/255f, 136f/255f);
				break;
		case IngredientsType.eFruits:
			color=new Color (195f/255f, 11f/255f, 13f/255f);
				
			break;
		case IngredientsType.eMilkProducts:
			color=Color.yellow;
				
				break;
		case IngredientsType.eSpices:
			color=new Color (190f/255f, 92f/255f, 47f/255f);
			break;
		case IngredientsType.eVeggies:
			color=new Color (50f/255f, 137f/255f, 0f/255f);
			break;

		case IngredientsType.eStar:
			color=Color.cyan;
			break;
			case IngredientsType.eBroomStick:
			color=new Color (245f/255f, 115f/255f, 136f/255f);
				break;
	case IngredientsType.eItem:
			color=Color.green;
				break;
		}
		return color;
	}
	/// <summary>
	/// Stop(true) also stops the child systems. This is called from both sprite tween completions,
	/// so it runs twice per animation.
	/// </summary>
	private void stopAdditionalParticleSystems()
	{
		for( int i = 0; i < mAdditionalParticleSystems.Length; i++)
		{
			mAdditionalParticleSystems[i].Stop(true);
		}
	}
	/// <summary>
	/// Clear the extra trails first so points left from a previous position don't stretch across
	/// the screen when the ends jump.
	/// </summary>
	public void StartAnimation(Vector3 leftEnd,float leftEndTime,Vector3 rightEnd,float rightEndTime,IngredientsType type,IngredientBoosters boostertype){


		if (trails != null)
		{
			for (int i = 0; i < trails.Length; i++)
			{
				if (trails[i] != null)
				{
					trails[i].Clear();
				}
			}
		}
		if (type != IngredientsType.eNone) {





			// Width is held for the longer travel time. For example, with left 0.6 s and right 0.9
			// s, it is held for 0.9 s.
			animateWidth (((leftEndTime > rightEndTime) ? leftEndTime : rightEndTime));
			gameObject.SetActive (true);
			// Exactly one side starts the fade: left on ties or when it is slower, right only when
			// it is strictly slower. With 0.6 s and 0.9 s, the right completion starts the fade.
			leftEndTrailParticle.transform.DOMove (leftEnd, leftEndTime).SetEase (Ease.Linear).OnComplete (() => {
				if (leftEndTime >= rightEndTime) {
					animateAlpha (1, 0, 0.8f);
				}
			});
			rightEndTrailParticle.transform.DOMove (rightEnd, rightEndTime).SetEase (Ease.Linear).OnComplete (() => {
				if (rightEndTime > leftEndTime) {
					animateAlpha (1, 0, 0.8f);
				}
			});

			leftChilly.gameObject.SetActive(true);
			rightChilly.gameObject.SetActive(true);

 
			leftTrail.Clear ();
			rightTrail.Clear ();
			// On arrival the sprite object is hidden and then moved to x = -6 over 0.2 s. The
			// right side moves to x = 6 the same way.
			leftChilly.transform.DOMove (leftEnd, leftEndTime).SetEase (Ease.Linear).OnComplete (() => {

				
				leftChilly.gameObject.SetActive (false);
				Vector3 endPos = leftEnd;

				endPos.x = -6;

				leftChilly.transform.DOMove (endPos, 0.2f);

						stopAdditionalParticleSystems();
			});

			rightChilly.transform.DOMove (rightEnd, rightEndTime).SetEase (Ease.Linear).OnComplete (() => {

				
				rightChilly.gameObject.SetActive (false);

				Vector3 endPos = rightEnd;

				endPos.x = 6;

				rightChilly.transform.DOMove (endPos, 0.2f);
					stopAdditionalParticleSystems();
			});

			Sprite spr=null;


			// Diagonal and 3-moves boosters share the diagonal sprite set; every other booster
			// uses the horizontal set.
			if ((boostertype == IngredientBoosters.eDiagonalBooster) || (boostertype == IngredientBoosters.e3MovesBooster)) {
				spr = RYCellDisplayManager.SharedInstance ().getDiagonalBoosterIndiviualSprites (type);
			} else {
				spr = RYCellDisplayManager.SharedInstance ().getHorizontalBoosterIndiviualSprites (type);
			}
			leftChillyRenderer.sprite = spr;
			rightChillyRenderer.sprite =spr;
			leftChillyRenderer.color= Color.white;
			rightChillyRenderer.color= Color.white;

			// The root rotation is reset to 0, and only the diagonal (45°) and 3-moves (-45°)
			// branches turn it, so the rotation from a previous call does not carry over.
			gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));

			if (boostertype == IngredientBoosters.eHorizontalBooster) {
				leftChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 90));
				rightChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -90));
			} else if (boostertype == IngredientBoosters.eVerticalBooster) {
				leftChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				rightChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -180));
			} else if (boostertype == IngredientBoosters.eDiagonalBooster) {
				gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 45));
				leftChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				rightChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -180));;
			} else if (boostertype == IngredientBoosters.e3MovesBooster) {
				leftChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, -180));
				rightChilly.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, 0));
				gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0,  -45));
			}

			// Only meat with a diagonal or 3-moves booster plays the diagonal particles and moves
			// the diagonal end objects.
			if (type == IngredientsType.eMeat) {
				if ((boostertype == IngredientBoosters.eDiagonalBooster) || (boostertype == IngredientBoosters.e3MovesBooster)) {

					particleLeftDia.Play (true);
					particleRightDia.Play (true);

					// LookAt aims the object at the target; the added (90, 90, 0) Euler offset is
					// then applied on top of the resulting local rotation.
					leftEndTrailParticleDia.transform.LookAt (leftEnd);
					leftEndTrailParticleDia.transform.localRotation = Quaternion.Euler (leftEndTrailParticleDia.transform.localRotation.eulerAngles + new Vector3 (90f, 90f, 0));
					leftEndTrailParticleDia.transform.DOMove (leftEnd, leftEndTime).SetEase (Ease.Linear).OnComplete (() => {
						 
					});

					rightEndTrailParticleDia.transform.LookAt (rightEnd);
					rightEndTrailParticleDia.transform.localRotation = Quaternion.Euler (rightEndTrailParticleDia.transform.localRotation.eulerAngles + new Vector3 (90f, 90f, 0));
					rightEndTrailParticleDia.transform.DOMove (rightEnd, rightEndTime).SetEase (Ease.Linear).OnComplete (() => {

					});

				}
			}		
		} else {
			
			// With no ingredient type, nothing is tweened and the object just turns off, so it is
			// not destroyed by the fade path.
			this.gameObject.SetActive (false);
		}
	}
}
