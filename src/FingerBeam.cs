/*
 * Draws a beam from start, middle and end sprites that grows longer every frame. StartSkill
 * measures the sprite widths on its first run only and clears the hit list on later runs.
 * ScaleBoom then resets the beam to the sum of the three widths. Update lengthens it by moveSpeed
 * per second, moves the end sprite, stretches the middle sprite and resizes the box collider to
 * match.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class FingerBeam : BaseSkill
{
	public float moveSpeed = 1f;
	public float height;
	public Transform startPoint;
	public Transform midPoint;
	public Transform endPoint;

	float midWidth;
	float startWidth;
	float endWidth;
	float scaleX = 1;
	
	Material _offsetMaterial;
	float maxLenght;

	BoxCollider2D _collider;

	SpawnPool _pool;

	List<int> _hited;

	void OnPoolCreated(SpawnPool pool) {
		_pool = pool;
	}

	public override void StartSkill (BaseCharacter _owner)
	{
		base.StartSkill (_owner);
		if(_hited == null) {
			_hited = new List<int>();
			
			_offsetMaterial = midPoint.GetComponent<SpriteRenderer>().material;
			// Sprite widths in world units: pixels over the sprite's pixels per unit.
			Sprite startSprite = startPoint.GetComponent<SpriteRenderer> ().sprite;
			Sprite midSprite = midPoint.GetComponent<SpriteRenderer> ().sprite;
			Sprite endSprite = endPoint.GetComponent<SpriteRenderer> ().sprite;
			// A 64-pixel-wide sprite at 32 pixels per unit is 2 units wide.
			startWidth = startSprite.rect.size.x / startSprite.pixelsPerUnit;
			midWidth = midSprite.rect.size.x / midSprite.pixelsPerUnit;
			endWidth = endSprite.rect.size.x / endSprite.pixelsPerUnit; 
			_collider = GetComponent<BoxCollider2D>();
		} else {
			_hited.Clear();
		}

		ScaleBoom ();
	}

	void ScaleBoom(){
		// A negative x scale means the beam faces left, so each direction is flipped.
		scaleX = transform.localScale.x > 0f ? 1 : -1;

		maxLenght = startWidth + midWidth + endWidth;

		Vector3 dir = startPoint.right * scaleX;
		endPoint.position = startPoint.position + dir * maxLenght;

		Vector2 newSize = _collider.size;

		newSize.x = maxLenght;
		_collider.size = newSize;

		newSize.y = 0;
		newSize.x/=2f;
		// An x offset of half the length with y 0 makes the collider begin at the origin and reach
		// along the beam.
		_collider.offset = newSize;

		Vector3 newScale = midPoint.localScale;
		// Scale 1 fits the starting length, which holds exactly one middle width.
		newScale.x = 1f;
		midPoint.localScale = newScale;
	}

	void Update ()
	{
		ScaleUpdate ();
		RaycastUpdate ();
	}

	void ScaleUpdate(){
		Vector3 dir = startPoint.right * scaleX;
		// With moveSpeed 1 at 60 frames per second, the beam gains about 0.0167 units each frame.
		maxLenght = maxLenght + moveSpeed * Time.deltaTime;
		endPoint.position = startPoint.position + dir * maxLenght;

		Vector2 newSize = _collider.size;

		newSize.x = maxLenght;
		_collider.size = newSize;

		newSize.y = 0f;
        newSize.x/=2f;
		_collider.offset = newSize;

		Vector3 newScale = midPoint.localScale;
		// The middle fills the rest: a length of 5 with start 1, end 1 and middle 1.5 gives a
		// scale of 2. The texture scale follows so the pattern repeats rather than stretches.
		newScale.x = (maxLenght - startWidth - endWidth) / midWidth;
		midPoint.localScale = newScale;
		_offsetMaterial.mainTextureScale = new Vector2(newScale.x,1f);
	}

	void RaycastUpdate(){
		
	}

	void OnDrawGizmos()
	{
	}
}
