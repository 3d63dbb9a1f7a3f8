/*
 * Jitters its own local position and z rotation for a short time, then snaps back to its rest
 * position. Shake and ShakeShort only set strength and duration; Update does the work.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public float maxShakeAmount = 0.7f;

	private Transform trans;
	public SpriteRenderer FlashFX;
	
	private float currentShakePeriod;
	float shakeAmount;
	private Vector3 startPos;

	void Awake()
	{
		trans = GetComponent (typeof(Transform)) as Transform;
	}

	void OnEnable()
	{
		// The rest position is captured again on each enable.
		startPos = trans.localPosition;

	}
 
	void Update()
	{
		if (Time.timeScale == 0)
			return;
		if (currentShakePeriod > 0) {

			trans.localPosition = startPos + Random.insideUnitSphere * shakeAmount;

			Vector3 _EulerAngles = Vector3.zero;
			_EulerAngles.z = Random.value * shakeAmount;
			trans.localEulerAngles = _EulerAngles;

			currentShakePeriod -= Time.deltaTime;
			// Strength drops by 2 per second, so Shake's default of 1.4 ends near 0.8.
			shakeAmount -= Time.deltaTime * 2;
		} else {
			currentShakePeriod = 0;
			trans.localPosition = startPos;
			trans.localEulerAngles = Vector3.zero;
		}
	}


	public void Shake()
	{
		shakeAmount = maxShakeAmount * 2;
		currentShakePeriod = 0.3f;
	}

	public void ShakeShort()
	{
		shakeAmount = maxShakeAmount / 2;
		currentShakePeriod = 0.15f;
	}
}
