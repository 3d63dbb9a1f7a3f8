/*
 * Keeps an orthographic camera framing two tracked transforms, zooming out when they drift far
 * apart and keeping the view inside the map's bounds, and passes shake and flash requests to a
 * child CameraShake. SetP must run first: it caches the map, the camera and the shake component,
 * then sets mapReady, which lets Update move the camera each frame. ShowP1 and ShowP2 make the
 * camera follow one target by collapsing both positions onto it, and ResetShow goes back to
 * framing both.
 */
using DG.Tweening;
using UnityEngine;

public class CameraFxHandle : SingletonMono<CameraFxHandle>
{
	private Camera mainCamera;
	private CameraShake _cameraShake;
	private Transform trans;
	private Transform p1;
	private Transform p2;
	private bool mapReady; //kiem tra tinh trang map ready de tranh nhung truong hop map chua on truoc khi tinh toan
	private float cameraHeight;
	private float cameraWidth;
	private float aspectRatio;
	private MapInfo MapInfo;
	private Vector3 targetPos;
	private float targetSize;
	private bool isShowP1;
	private bool isShowP2;
	private float maxDistanceX = 180f;
	
	public void SetP(Transform p1_, Transform p2_)
	{
		MapInfo = GameObject.FindGameObjectWithTag("MAP").GetComponent <MapInfo>();
		trans = this.transform;
		targetPos = transform.position;
		targetSize = 130;
		mainCamera = Camera.main;
		_cameraShake = GetComponentInChildren(typeof(CameraShake)) as CameraShake;
		
		// Vertical distance limit, scaled from maxDistanceX by screen shape: at 1920x1080 it is
		// 180*1080/1920 = 101.25.
		aspectRatio = maxDistanceX * Screen.height / Screen.width;
		p1 = p1_;
		p2 = p2_;
		isShowP1 = false;
		isShowP2 = false;
		mapReady = true;
	}

	public void ResetShow()
	{
		isShowP1 = false;
		isShowP2 = false;
	}

	void Update()
	{
		if (mapReady)
		{
			UpdateCamera();
		}
	}


	void UpdateCamera()
	{
		Vector3 p1Pos = p1.position;
		Vector3 p2Pos = p2.position;

		if (isShowP1)
		{
			p2Pos = p1Pos;
		}
		else if (isShowP2)
		{
			p1Pos = p2Pos;
		}

		float deltaY = Mathf.Abs(p1Pos.y - p2Pos.y);
		float deltaX = Mathf.Abs(p1Pos.x - p2Pos.x);
		if (deltaY > aspectRatio || deltaX > maxDistanceX)
		{
			targetSize = 175;
		}
		else
		{
			targetSize = 130;
		}

		// Uses the current size, not targetSize, so the edge checks follow the zoom while it is
		// still easing.
		float cameraHeight = mainCamera.orthographicSize * 2f;
		float cameraWidth = cameraHeight * Screen.width / Screen.height;
		Vector3 _TargetPos = (p1Pos + p2Pos) / 2f;

		// When p2 leaves the current view, the camera anchors on p1 instead of the midpoint. With
		// width 400, p1.x = 0 and p2 to its left, the target x is -195, so p1 stays 5 units inside
		// the right edge.
		if (Mathf.Abs(p2Pos.x - trans.position.x) > cameraWidth / 2f)
		{
			if (p1Pos.x > p2Pos.x)
			{
				_TargetPos.x = p1Pos.x - cameraWidth / 2 +5;
			}
			else
			{
				_TargetPos.x = p1Pos.x + cameraWidth / 2-5;
			}
		}

		if (Mathf.Abs(p2Pos.y - trans.position.y) > cameraHeight / 2f)
		{
			if (p1Pos.y > p2Pos.y)
			{
				_TargetPos.y = p1Pos.y - cameraHeight / 2 + 20;
			}
			else
			{
				_TargetPos.y = p1Pos.y + cameraHeight / 2 - 20;
			}
		}
		
		// Clamp order is ground, sky, left, right. If the map is smaller than the view, the later
		// clamp wins.
		float delta = _TargetPos.y - cameraHeight / 2 - (MapInfo.ground - 60);
		if (delta < 0)
		{
			_TargetPos.y = _TargetPos.y - delta;
		}

		delta = _TargetPos.y + cameraHeight / 2 - (MapInfo.sky + 20);
		if (delta > 0)
		{
			_TargetPos.y = _TargetPos.y - delta;
		}

		delta = _TargetPos.x - cameraWidth / 2 - (MapInfo.left - 20);
		if (delta < 0)
		{
			_TargetPos.x = _TargetPos.x - delta;
		}
		

		delta = _TargetPos.x + cameraWidth / 2 - (MapInfo.right + 20);
		if (delta > 0)
		{
			_TargetPos.x = _TargetPos.x - delta;
		}
		

		_TargetPos.z = -30;
		targetPos = _TargetPos;
		// Zoom eases at a rate of 7 per second, while the move is capped at 10 units per frame.
		mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, targetSize, Time.deltaTime * 7);
		trans.position = Vector3.MoveTowards(trans.position, targetPos, 10);
	}

	public void ShakeNormal()
	{
		_cameraShake.Shake();
	}

	public void ShakeNormalWithFlash()
	{
		_cameraShake.Shake();
		DOTween.Kill(_cameraShake.FlashFX, false);
		// Fades to alpha 0.3, then HideFlash fades it out after a 0.5 s delay. Vibration only
		// happens when the player's setting allows it.
		_cameraShake.FlashFX.DOFade(0.3f, 0.2f).OnComplete(delegate { HideFlash(); });
		if (SingletonMono<DataManager>.I.isVibrateOn)
		{
			MoreMountains.NiceVibrations.MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.LightImpact);
		}
	}

	public void ShakeShort()
	{
		_cameraShake.ShakeShort();
	}

	public void ShowP2()
	{
		isShowP1 = false;
		isShowP2 = true;
	}

	public void ShowFlash(bool isShow)
	{
		// Stops any running fade without completing it, so the new fade starts from the current
		// alpha.
		DOTween.Kill(_cameraShake.FlashFX, false);
		if (isShow)
		{
			_cameraShake.FlashFX.DOFade(0.3f, 0.2f);
		}
		else
		{
			_cameraShake.FlashFX.DOFade(0, 0.2f);
		}
	}

	private void HideFlash()
	{
		_cameraShake.FlashFX.DOFade(0, 0.2f).SetDelay(0.5f);
	}

	public void ShowP1()
	{
		isShowP1 = true;
		isShowP2 = false;
	}
}
