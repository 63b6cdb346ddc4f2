using System;
using System.Collections;
using UnityEngine;

public class CameraZoomer : GameVisualElement
{
	private bool Verbose => DConfig.I.zoomVerbose;

	private int ZoomRatio => GConfig.I.zoomRatio;
	private bool DiscreteZoom => GConfig.I.discreteZoom;
	private int DiscreteZoomPhases => GConfig.I.discreteZoomPhases;
	private bool EnablePanningButton => GConfig.I.enablePanningButton;

	public static bool MOBILE_CONTROLS = false;
	public float ZoomOutPercent = 1f;
	public FloatOption PanOption = new FloatOption(1, 9);
	private readonly float mobileZoomThreshold = 0.1f;

	private float PanSpeed
	{
		get
		{
			float shiftMultiplier = 1f;
			if (StaticInput.InputKeep(GameInput.shift))
				shiftMultiplier = 2f;

			// Holding shift doubles the panning speed.
			return GConfig.I.panningSpeed * shiftMultiplier * PanOption.Value;
		}
	}
	private float PanningThreshold => GConfig.I.panningScreenThreshold;

	public float PanMouseMultiplier = 50f;

	public int CameraZoomedLimitX => Game.I.elderDefinitionHandler.GetCurrentElderDefinition().DefaultDetails.GridViewX;
	public int CameraZoomedLimitY => Game.I.elderDefinitionHandler.GetCurrentElderDefinition().DefaultDetails.GridViewY;

	public bool AllowZoomAndPan => (GConfig.I.allowZoomAndPan);

	/// <summary>
	/// For example, ortho 5 with ratio 2 gives sizes 10, 5 and 2.5 for zoomed out, normal and
	/// zoomed in.
	/// </summary>
	public float ZoomedOutSize => _unzoomedOrthoSize * ZoomRatio * ZoomOutPercent;
	public float UnzoomedSize => _unzoomedOrthoSize;
	public float ZoomedInSize => _unzoomedOrthoSize / ZoomRatio;

	public Vector2Int ViewCenter;

	[Header("Parameters")]
	public float minFollowSpeed = 2f;
	public float maxFollowSpeed = 10f;
	public float zoomFollowMagnetThreshold = .1f;
	public float fastFollowDistance = 2f;
	public int followWindowSize = 10;
	public bool PixelPerfectPosition = true;

	private readonly float manualControlSpeed = 1f / 64f;
	private static bool UPDATE_UNZOOMED_ALWAYS = true;
	private static bool CONTINUOUS_ALIGN_TO_VIEW = false;

	private bool ShouldHideMenusOnManualZoom
	{
		get
		{
			return !OConfig.Instance.allowZoomedInGameplay;
		}
	}

	private bool ZoomAtCursor => GConfig.I.zoomAtCursor;

	public bool PanEnabled => (IsZoomedIn) || (GConfig.I.PanOutHorizontal || GConfig.I.PanOutVertical);

	public bool CanPan { get; set; }

	#region Zoom states

	private int _zoomedChoice;

	private const int ZOOM_IN = 1;
	private const int UNZOOM = 0;
	private const int ZOOM_OUT = -1;

	public bool IsZoomedIn
	{
		get
		{
			if (ADVANCED_ZOOM)
				return _globalZoomLevel > 0;
			else
				return _zoomedChoice == ZOOM_IN;
		}
	}
	public bool IsUnzoomed
	{
		get
		{
			if (ADVANCED_ZOOM)
				return _globalZoomLevel == 0;
			else
				return _zoomedChoice == UNZOOM;
		}
	}
	public bool IsZoomed
	{
		get
		{
			return !IsUnzoomed;
		}
	}
	public bool IsZoomedOut
	{
		get
		{
			if (ADVANCED_ZOOM)
				return _globalZoomLevel < 0;
			else
				return _zoomedChoice == ZOOM_OUT;
		}
	}

	#endregion

	#region Zoom level getters
	/// <summary>
	/// [-1:1] where -1 is Zoomed out, 0 is Normal, 1 is Zoomed In.
	/// Intermediaries are possible : 0.5 is Halfway between normal and zoomed in.
	/// </summary>
	public float ZoomLevel => _globalZoomLevel;

	/// <summary>
	/// [0.41:2] 1 is Default, 2 is Zoomed in, 0.41 is Zoomed out.
	/// </summary>
	public float ZoomScale
	{
		get
		{
			if (ZoomLevel > 0)
			{
				return Mathf.Lerp(1f, 2f, ZoomLevel);
			}
			else
			{
				return Mathf.Lerp(1f, 0.41681817f, -ZoomLevel);
			}
		}
	}
	/// <summary>
	/// [0.5:2] 1 is Default, 2 is Zoomed in, 0.5 is Zoomed out.
	/// </summary>
	public float ZoomScaleUnclamped
	{
		get
		{
			if (ZoomLevel > 0)
			{
				return Mathf.Lerp(1f, 2f, ZoomLevel);
			}
			else
			{
				return Mathf.Lerp(1f, 0.5f, -ZoomLevel);
			}
		}
	}

	/// <summary>
	/// Special scale used for terrain/registry backgrounds to hide their un-zoomed-sides.
	/// [1:2] 1 is Default and Zoomed out, 2 is Zoomed in.
	/// </summary>
	public float ZoomScale_ClampedToVisible => Mathf.Max(1f, ZoomScale);

	#endregion

	public void Initialise()
	{
		I = this;
		pixelTransform = Game.I.WorldTransform.GetOrAddComponent<PixelTransform>();

		_isAnimatingZoom = false;
		CanPan = true;

		UpdateUnzoomedOrthoSize();
		ResetZoomLevel();
		ForceManualSizeToDefault();
		advancedWantedZoomOrthoSize = _unzoomedOrthoSize;
	}

	public void UpdateUnzoomedOrthoSize()
	{
		// Must be called after the camera size is set up; every zoom size derives from this value.
		_unzoomedOrthoSize = Game.I.MainCamera.orthographicSize;
	}

	public void EnableMobileControl()
	{
		pinchRecognizer = new TKPinchRecognizer();
		TouchKit.addGestureRecognizer(pinchRecognizer);
		pinchRecognizer.gestureRecognizedEvent += (r) =>
		{
			if (!InputEnabler.Instance.CanInteractInGame) return;
			if (!Game.I.IsPlayTime()) return;

			// Pinches are ignored mid-animation. A spread beyond 0.1 zooms in and a pinch beyond
			// -0.1 resets.
			if (_isAnimatingZoom) return;

			if (r.deltaScale > mobileZoomThreshold)
			{
				ManualZoomIn();
				return;
			}
			if (r.deltaScale < -mobileZoomThreshold)
			{
				ManualResetZoom();
			}
		};

		panRecognizer = new TKPanRecognizer();
		TouchKit.addGestureRecognizer(panRecognizer);
		panRecognizer.gestureRecognizedEvent += (r) =>
		{
			// Touch panning works only while zoomed in.
			if (!IsZoomedIn) return;
			if (_isAnimatingZoom) return;

			SetPos(CameraPos + (Vector3)r.deltaTranslation * (Time.deltaTime * manualControlSpeed * PanSpeed), true);
		};
	}
	TKPinchRecognizer pinchRecognizer;
	TKPanRecognizer panRecognizer;

	public bool ADVANCED_ZOOM => OConfig.Instance.advancedZoom;

	private PixelTransform pixelTransform;
	private const float maxZoomCooldown = 0.2f;
	private float zoomCooldown = 0;

	private Vector3 startDragPos;
	private Vector3 startDragCameraPos;
	private Vector3 currentDragPos;
	public bool isDragging = false;
	public bool isConsumingDraggingAction = false;
    private float zoomAxisDelta;
    private bool isHoldingControllerZoom => StaticInput.InputKeep(GameInput.cameraZoomIn) || StaticInput.InputKeep(GameInput.cameraZoomOut);

	public void Update()
	{
		// Cleared every frame, so it is true only on frames where a drag moved the camera, and the
		// zoom delta is nonzero only on frames that sampled a scroll.
		isDragging = false;
		zoomAxisDelta = 0;

		if (Config.DEBUG_KEYS)
		{
			if (Input.GetKeyDown(KeyCode.Z))
			{
				ZoomTo(Vector3.zero);
			}
			if (Input.GetKeyDown(KeyCode.X))
			{
				ResetZoom();
			}
		}

		if (PCInputController.ENABLED)
		{
			bool shouldIgnoreContext = false;

			// Jumping to FinalStep keeps StepManualControl running even when input is blocked.
			if (InputEnabler.Instance.CanInteractInGame == false)
				goto FinalStep;

			if (StaticInput.CurrentInputSystem == InputSystem.MouseAndKeyboard && !shouldIgnoreContext)
			{
				if (StaticInput.IsMouseOnScreen() == false) goto FinalStep;
			}
			
			// Manual zoom steps are rate-limited by maxZoomCooldown. Advanced zoom is continuous
			// and ignores the cooldown.
			if(zoomCooldown >= 0)
			{
				zoomCooldown -= Time.deltaTime;
			}
			if(ADVANCED_ZOOM)
			{
				zoomCooldown = 0;
			}
				

			if (Game.I.IsPlayTime() == true)
			{
				if (shouldIgnoreContext || UIUtils.IsOnGUI() == false)
				{
					if (zoomCooldown <= 0)
					{
						if (ADVANCED_ZOOM)
						{
							if (StaticInput.CurrentInputSystem == InputSystem.Controller && isHoldingControllerZoom)
							{
								zoomAxisDelta = StaticInput.InputDualAxis(GameInput.AnalogCameraPan_Joystick)[1];
							}
							else
							{
								zoomAxisDelta = StaticInput.ScrollAxisDelta(true);
							}
						}
						else
						{
							if (TConfig.I.EnableZoomInEditor || !Application.isEditor)
							{
								if (StaticInput.InputDown(GameInput.cameraZoomIn))
								{
									if (IsUnzoomed)
									{
										ManualZoomIn();
									}
									else if (IsZoomedOut)
									{
										ManualZoomIn();
									}
								}
								else if (StaticInput.InputDown(GameInput.cameraZoomOut))
								{
									if (IsZoomedIn)
									{
										ManualZoomOut();
									}
									else if (IsUnzoomed)
									{
										ManualZoomOut();
									}
								}
							}
						}
					}
				}
			}

			if (Game.I.IsPlayTime() || (OConfig.Instance.allowZoomedInGameplay && !Game.I.IsShowingEvents()))
			{
				if (PanEnabled && !isZoomFollowing)
				{
					Vector3 input = Vector3.zero;
					Vector3 screenThresholds = Vector3.zero;

					bool inputGiven = false;

					if (EnablePanningButton)
					{
						GameInput panControl = GameInput.cameraPan;
						if (StaticInput.InputDown(panControl))
						{
							startDragPos = UnityEngine.Input.mousePosition;
							startDragCameraPos = CameraPos;
						}

						panControl = GameInput.cameraPan;
						if (StaticInput.InputKeep(panControl))
						{
							currentDragPos = UnityEngine.Input.mousePosition;
							float clickThreshold = 0.1f;

							// The offset is start minus current, so the view follows the mouse
							// like dragging a sheet.
							Vector3 clickOffset = startDragPos - currentDragPos;
							float clickOffsetSqr = clickOffset.sqrMagnitude;
							clickOffset /= PanMouseMultiplier;

							// The switch matches only exact levels. At 0 the net divisor is 130
							// pixels per unit, at 1 it is 260, and otherwise it is
							// PanMouseMultiplier.
							switch (ZoomLevel)
							{
								case -1:
								default:
									break;

								case 0:
									clickOffset *= PanMouseMultiplier / 130f;
									break;

								case 1:
									clickOffset *= PanMouseMultiplier / 260f;
									break;
							}

							if (ADVANCED_ZOOM)
								clickOffset = Vector3.Lerp(clickOffset, clickOffset * PanMouseMultiplier / 260f, (ZoomLevel + 1) / 2f);

							// Ignores sub-0.1-pixel jitter so a plain click does not count as a
							// drag.
							if (clickOffsetSqr > clickThreshold*clickThreshold)
							{
								isConsumingDraggingAction = true;
                                isDragging = true;
								SetPos(startDragCameraPos + clickOffset, true);
							}
						}
					}

					// Stick or axis values within ±0.1 count as no input.
					float inputTreshold = 0.1f;
					if (!inputGiven)
					{
						input.y = StaticInput.InputAxis(GameInput.cameraUp, true);
						if (Mathf.Abs(input.y) > inputTreshold)
							inputGiven = true;

						input.x = StaticInput.InputAxis(GameInput.cameraRight, false);
						if (Mathf.Abs(input.x) > inputTreshold)
							inputGiven = true;

						if(!inputGiven)
						{

							if (StaticInput.InputKeep(GameInput.cameraLeft))
							{
								input.x += -1f;
								inputGiven = true;
							}
							if (StaticInput.InputKeep(GameInput.cameraRight))
							{
								input.x++;
								inputGiven = true;
							}
							if (StaticInput.InputKeep(GameInput.cameraUp))
							{
								input.y++;
								inputGiven = true;
							}
							if (StaticInput.InputKeep(GameInput.cameraDown))
							{
								input.y--;
								inputGiven = true;
							}
						}
					}


					//Controller Panning
					if (inputGiven == false)
					{
						float[] dualAxisInput = StaticInput.InputDualAxis(GameInput.AnalogCameraPan_Joystick);

                        if(!isHoldingControllerZoom) {
                            input.y = dualAxisInput[1];
                            if (Mathf.Abs(input.y) > inputTreshold)
                                inputGiven = true;

                            input.x = dualAxisInput[0];
                            if (Mathf.Abs(input.x) > inputTreshold)
                                inputGiven = true;
                        }
					}

					//Panning At Edges
					if (GConfig.I.panningAtEdges && OConfig.Instance.AllowCameraEdgePanning
						&& !inputGiven
						&& (StaticInput.CurrentInputSystem == InputSystem.MouseAndKeyboard)
						&& CanPan
						&& DConfig.I.disableCameraPan == false
						&& UIUtils.IsOnGUI() == false)
					{
						screenThresholds = Game.I.MainCamera.ScreenToViewportPoint(Input.mousePosition);
						// Edge panning replaces any earlier input rather than adding to it.
						input = Vector3.zero;
						if (screenThresholds.x > (1f - PanningThreshold))
						{
							// Speed ramps up inside the edge band. With a threshold of 0.05, x =
							// 0.98 gives 1 - 0.02/0.05 = 0.6.
							input.x = 1f * (1f - ((1f - screenThresholds.x) / PanningThreshold));
						}
						if (screenThresholds.x < PanningThreshold)
						{
							input.x = -1f * (1f - (screenThresholds.x / PanningThreshold));
						}
						if (screenThresholds.y > (1f - PanningThreshold))
						{
							input.y = 1f * (1f - ((1f - screenThresholds.y) / PanningThreshold));
						}
						if (screenThresholds.y < PanningThreshold)
						{
							input.y = -1f * (1f - (screenThresholds.y / PanningThreshold));
						}
					}

					//Check against panning out
					if (IsZoomedOut)
					{
						if (!GConfig.I.PanOutHorizontal)
						{
							input.x = 0f;
						}
						if (!GConfig.I.PanOutVertical)
						{
							input.y = 0f;
						}
					}

					if (input != Vector3.zero && Game.I.IsInCutscene() == false && Game.I.IsPhase(Game.GamePhase.INTRO) == false)
					{
						this._isManual = true;

						float continuousAlignFactor = 1f;
						if (CONTINUOUS_ALIGN_TO_VIEW)
							continuousAlignFactor = 0.2f;

						SetPos(CameraPos + input * (Time.deltaTime * manualControlSpeed * PanSpeed * continuousAlignFactor), true);
					}
				}

			}
		}


		FinalStep:
		StepManualControl();
	}

	public IEnumerator ZoomOutCO(bool manual = false)
	{
		Vector3 zoomToPos = -Game.I.WorldPos;

		InternalZoomOut(zoomToPos, manual);
		// Stops every coroutine on this component, including an active zoom, before starting the
		// zoom-out.
		base.StopAllCoroutines();
		NewZoom();

		yield return WaitForEndOfZoom();
	}

	private IEnumerator WaitForEndOfZoom()
	{
		bool needsToWait = _isPerformingZoomCO;
		if (needsToWait && Verbose)
		{
			Debug.LogWarning("Start - Waiting for end of zoom...");
		}
		while (_isPerformingZoomCO)
		{
			yield return null;
		}
		if (needsToWait && Verbose)
		{
			Debug.LogWarning("Stop - Waiting for end of zoom");
		}
	}

	public void ZoomOut(bool manual = false)
	{
		Vector3 zoomToPos = -Game.I.WorldPos;

		InternalZoomOut(zoomToPos, manual);
		NewZoom();
	}

	public void MoveTo(Vector3 pos, bool manual = false)
	{
		// Callers give world positions, converted here to camera space. ZoomToCO skips this, so it
		// expects camera-space input.
		pos -= Game.I.WorldPos;
		InternalZoomIn(pos, manual, true);
		NewZoom(true);
	}

	public void ZoomTo(Vector3 pos, bool manual = false)
	{
		pos -= Game.I.WorldPos;
		InternalZoomIn(pos, manual);
		NewZoom();
	}

	public IEnumerator ZoomToCO(Vector3 pos, bool forceMoveOnly = false)
	{
		InternalZoomIn(pos);
		NewZoom(forceMoveOnly);

		yield return WaitForEndOfZoom();
	}

	private void ZoomInRefreshSizes(bool forceToInnerZoomLevel, bool moveOnly = false, bool manual = false)
	{
		zoomFrom = CameraPos;

		int wasZoomed = _zoomedChoice;
		// The level only goes up one step and is capped at ZOOM_IN. When moveOnly is set the level
		// is kept.
		int nextZoom = Mathf.Clamp(_zoomedChoice + 1, ZOOM_OUT, ZOOM_IN);

		switch (wasZoomed)
		{
			case ZOOM_OUT:
				orthoSizeTo = UnzoomedSize;
				orthoSizeFrom = ZoomedOutSize;
				// InternalZoomIn passes !manual here, so automatic zooms from zoomed out skip the
				// normal level and go straight to zoomed in.
				if (forceToInnerZoomLevel)//We previously hit limit, zoom in a lot
				{
					orthoSizeTo = ZoomedInSize;
					nextZoom = ZOOM_IN;
				}
				break;

			case UNZOOM:
				// Remembers where the normal view was, so a later reset returns to it.
				lastUnzoomedPos = zoomFrom;
				orthoSizeTo = ZoomedInSize;
				orthoSizeFrom = UnzoomedSize;
				break;

			case ZOOM_IN:
			default:
				orthoSizeFrom = ZoomedInSize;
				orthoSizeTo = orthoSizeFrom;
				break;
		}

		if (moveOnly)
			nextZoom = wasZoomed;
		_zoomedChoice = nextZoom;

		if (manual)
			wantedManualSize = orthoSizeTo;
	}

	public void ForceManualSizeToDefault()
	{
		wantedManualSize = _unzoomedOrthoSize;
	}

	private void InternalZoomIn(Vector3 pos, bool manual = false, bool moveOnly = false)
	{
		upToLimit = false;

		zoomToTr = null;
		zoomTo = pos;
		zoomFrom = CameraPos;
		ZoomInRefreshSizes(!manual, moveOnly, manual);

		_isManual = manual;
	}

	private void InternalZoomOut(Vector3 pos, bool manual = false)
	{
		upToLimit = false;

		zoomToTr = null;
		zoomTo = pos;
		zoomFrom = CameraPos;
		ZoomOutRefreshSizes(manual);

		_isManual = manual;
	}

	private void ZoomOutRefreshSizes(bool manual)
	{
		zoomFrom = CameraPos;

		int wasZoomed = _zoomedChoice;
		int nextZoom = Mathf.Clamp(_zoomedChoice - 1, ZOOM_OUT, ZOOM_IN);

		switch (wasZoomed)
		{
			case ZOOM_OUT:
			case UNZOOM:
				orthoSizeTo = ZoomedOutSize;
				orthoSizeFrom = UnzoomedSize;
				break;

			case ZOOM_IN:
				orthoSizeTo = UnzoomedSize;
				orthoSizeFrom = ZoomedInSize;
				break;
		}

		_zoomedChoice = nextZoom;

		if (manual)
			wantedManualSize = orthoSizeTo;
	}

	public void MoveFollow(Transform tr)
	{
		InternalZoomFollow(tr);
		NewZoom(true);
	}

	public void ZoomFollow(Transform tr)
	{
		InternalZoomFollow(tr);
		NewZoom();
	}

	public void StopZoomFollow()
	{
		isZoomFollowing = false;
	}

	public bool IsZoomFollowing => isZoomFollowing;

	private void InternalZoomFollow(Transform tr)
	{
		upToLimit = false;

		isZoomFollowing = true;
		zoomToTr = tr;
		zoomFrom = CameraPos;

		hasSnapped = false;

		ZoomInRefreshSizes(true);
		// Stops a running zoom so its flags do not block FollowStep.
		DeleteCurrentZoomCO();
	}

	private void DeleteCurrentZoomCO()
	{
		if (zoomCo != null)
		{
			StopCoroutine(zoomCo);
			zoomCo = null;
			this._isPerformingZoomCO = false;
			this._isAnimatingZoom = false;
		}
	}

	public void ResetZoomLevel()
	{
		_zoomedChoice = UNZOOM;
		_globalZoomLevel = 0;
		Game.I.cameraResizer.SetOrthoSize(_unzoomedOrthoSize, true);

		PausedFollow = false;
	}

	public void ResetZoom(bool manual = false)
	{
		bool didReset = InternalResetZoom(manual);
		if (!didReset)
			return;

		NewZoom();
	}

	private bool InternalResetZoom(bool manual = false)
	{
		// Returns false when already at normal zoom, so callers start no coroutine.
		if (IsUnzoomed)
			return false;

		zoomToTr = null;
		zoomTo = lastUnzoomedPos;
		zoomFrom = CameraPos;

		orthoSizeFrom = CurrentSize;
		orthoSizeTo = UnzoomedSize;

		_isManual = manual;

        // The target size comes from the last advanced scroll size or manual size, not
        // UnzoomedSize. The zoom choice is then re-derived by comparing that size with the
        // unzoomed one.
        if (ADVANCED_ZOOM) orthoSizeTo = advancedWantedZoomOrthoSize;
        else orthoSizeTo = wantedManualSize;
		_zoomedChoice = UNZOOM;

		if (orthoSizeTo < UnzoomedSize)
		{
			_zoomedChoice = ZOOM_IN;
		}
		if (orthoSizeTo > UnzoomedSize)
		{
			_zoomedChoice = ZOOM_OUT;
		}

		DeleteCurrentZoomCO();
		StopZoomFollow();

		return true;
	}

	public IEnumerator MoveFollowCO(Transform tr, bool _upToLimit = false)
	{
		yield return ZoomFollowCO(tr, true, _upToLimit);
	}

	private bool upToLimit = false;

	public IEnumerator ZoomFollowCO(Transform tr, bool forceMoveOnly = false, bool _upToLimit = false)
	{
		InternalZoomFollow(tr);
		upToLimit = _upToLimit;
		NewZoom(forceMoveOnly);

		yield return WaitForEndOfZoom();
	}

	public IEnumerator ResetZoomCO()
	{
		// Waits for any running animation, because InternalResetZoom reads CurrentSize as its
		// start.
		while (_isAnimatingZoom)
		{
			Debug.LogWarning("Still zooming due to other reasons...");
			yield return null;
		}

		bool hasReset = InternalResetZoom();
		if (!hasReset)
			yield break;

		NewZoom();

		yield return WaitForEndOfZoom();
	}

	private void NewZoom(bool moveOnly = false)
	{
		DeleteCurrentZoomCO();
		zoomCo = StartCoroutine(ZoomCO(moveOnly));
	}

	private IEnumerator ZoomCO(bool moveOnly)
	{
		// Advanced manual zooms exit before _isPerformingZoomCO is set, so WaitForEndOfZoom
		// returns at once for them and LateUpdate keeps control of the size.
		var shouldStop = ADVANCED_ZOOM && _isManual && !moveOnly;
		if (shouldStop)
			yield break;

		_isPerformingZoomCO = true;

		if (Verbose)
			Debug.Log("ZoomCO ---- START");

		// In the three-level mode, a request that leaves a zoomed-in camera at the same size only
		// pans, using the zoomed-in movement curve.
		bool internalMoveOnly = moveOnly || ((ADVANCED_ZOOM == false) && IsZoomedIn && (Math.Abs(orthoSizeFrom - orthoSizeTo) < 0.0001f));
		bool isZoomingMore = (orthoSizeTo <= orthoSizeFrom);
		// Decides below whether the zoom level is reported on the 0..1 zoom-in side or the 0..-1
		// zoom-out side.
		bool isInZoomInZone = Math.Abs(orthoSizeFrom - ZoomedInSize) < 0.01f || Math.Abs(orthoSizeTo - ZoomedInSize) < 0.01f;

		if (internalMoveOnly)
		{
			if (Verbose)
				Debug.Log("ZoomCO ---- We are just moving! Do not zoom!");

			yield return MoveCO();

			_isPerformingZoomCO = false;
			yield break;
		}
		else
		{
			_isAnimatingZoom = true;

			Vector3 start = zoomFrom;
			Vector3 end = zoomTo;
			end.z = start.z;
			float t = 0;
			float period = GConfig.I.zoomCameraAutomaticPeriod;
			if (_isManual)
				period = GConfig.I.zoomCameraManualPeriod;
			if (TConfig.I.UltraFastPassTurn)
				period = 0.1f;

			float startSize = CurrentSize;
			float endSize = orthoSizeTo;

			float sizeT = 0f;
			// Starts t part way through when a zoom is interrupted, so a half-finished size is
			// resumed rather than restarted. For example, with ZoomedIn 2.5, Unzoomed 5 and
			// current 3.75 the result is 0.5; when zooming in it becomes 1 - 0.5 = 0.5.
			if (_zoomedChoice == ZOOM_IN)
				sizeT = Mathf.InverseLerp(ZoomedInSize, UnzoomedSize, CurrentSize);
			else
				sizeT = Mathf.InverseLerp(UnzoomedSize, ZoomedOutSize, CurrentSize);

			sizeT = isZoomingMore ? 1f - sizeT : sizeT;

			t = sizeT;

			if (Verbose)
				Debug.Log(string.Format("ZoomCO ---- ZOOMING {0} FROM {1} TO {2} ortho size: {3} -> {4}\nFollow tr? {5} to pos: {6}", period, zoomFrom, zoomTo, startSize, endSize,
				zoomToTr != null ? zoomToTr.name : "NO",
				zoomToTr != null ? zoomToTr.position : end));

			while (t < 1f)
			{
				yield return null;

				// When following a transform, the end point is re-read every frame, so a moving
				// target is tracked during the zoom.
				if (zoomToTr)
				{
					end = zoomToTr.position - Game.I.WorldPos;
					end.z = start.z;
				}

				t += Time.deltaTime / period;

				float tt = isZoomingMore ? t : 1f - t;//Trick to swap animation curve direction

				float lerpZoomScale, lerpZoomSize;
				Vector3 lerpMoveScale = Vector3.zero;

				// Movement runs on its own period. When zoomMovementPeriod is shorter than the
				// zoom period, movementT passes 1 before the zoom ends, and the curve is evaluated
				// beyond its end.
				float movementT = tt * period / GConfig.I.zoomMovementPeriod;
				float movementTCurve = GConfig.I.moveZoomCurve.Evaluate(movementT);
				float movementValue = isZoomingMore ? movementTCurve : 1f - movementTCurve;
				// Move
				lerpMoveScale = Vector3.Lerp(start, end, movementValue);

				if (AllowZoomAndPan)
					SetPos(lerpMoveScale, true);

				// Zoom
				if (DiscreteZoom)
				{
					// Quantises progress into steps. With 4 phases, tt 0.3 gives round(1.2) = 1,
					// so a scale of 0.25.
					lerpZoomScale = Mathf.RoundToInt(DiscreteZoomPhases * tt) / (DiscreteZoomPhases * 1f);
				}
				else
				{
					lerpZoomScale = tt;
				}


				float zoomFactor = GConfig.I.zoomCurve.Evaluate(lerpZoomScale);

				zoomFactor = isZoomingMore ? zoomFactor : 1f - zoomFactor;//Trick to swap animation curve direction

				lerpZoomSize = Mathf.Lerp(startSize, endSize, zoomFactor);

				Game.I.cameraResizer.SetOrthoSize(lerpZoomSize);

				// Zoom levels
				if (isInZoomInZone)
				{
					_globalZoomLevel = Mathf.InverseLerp(UnzoomedSize, ZoomedInSize, lerpZoomSize);
				}
				else
				{
					_globalZoomLevel = -Mathf.InverseLerp(UnzoomedSize, ZoomedOutSize, lerpZoomSize);
				}
			}

			if (Verbose)
				Debug.Log("ZoomCO ---- Zooming end");

			// Snaps to the exact end, because the last frame's t can overshoot 1.
			SetPos(end);

			if (isZoomingMore && UPDATE_UNZOOMED_ALWAYS)
			{
				lastUnzoomedPos = end;
			}

			_isAnimatingZoom = false;

			_isPerformingZoomCO = false;
		}
	}

    private float CurrentSize => Game.I.cameraResizer.GetOrthoSize();

    private IEnumerator MoveCO()
    {
        Vector3 start = zoomFrom;
        Vector3 end = zoomTo;
        float period = GConfig.I.zoomedInMovementPeriod;
        float t = 0;

        while (t < 1f)
        {
            yield return null;

            if (zoomToTr)
            {
                end = zoomToTr.position - Game.I.WorldPos;
                end.z = start.z;
            }

            t += Time.deltaTime / period;

            Vector3 lerpMoveScale = Vector3.zero;

            float lerpValue = GConfig.I.zoomedInMoveCurve.Evaluate(t);
            lerpMoveScale = Vector3.Lerp(start, end, lerpValue);

            if (AllowZoomAndPan)
                SetPos(lerpMoveScale, true);
        }

        SetPos(end);

        if (UPDATE_UNZOOMED_ALWAYS)
        {
            lastUnzoomedPos = end;
        }
    }

    public void LateUpdate()
	{
		if (ADVANCED_ZOOM && !_isPerformingZoomCO)
		{
            // The local copy reads the value sampled in Update this frame. While the UI or input
            // blocks sampling, it stays zero.
            var zoomAxisDelta = this.zoomAxisDelta;
			if(zoomAxisDelta != 0)
			{
				float zoomSpeed = zoomAxisDelta;
				if(zoomSpeed < 0)
				{
					zoomSpeed = -zoomSpeed;
				}

				orthoSizeTo = zoomAxisDelta > 0f ? ZoomedInSize : ZoomedOutSize;

				// Exponential approach toward the chosen limit. For example, a delta of 1 at 60
				// fps moves about 1.7% of the remaining gap per frame, so the limit is approached
				// but not reached exactly.
				float newOrthoSize = Mathf.Lerp(CurrentSize, orthoSizeTo, zoomSpeed * Time.deltaTime);

				Game.I.cameraResizer.SetOrthoSize(newOrthoSize);

				if(newOrthoSize < UnzoomedSize)
				{
					_globalZoomLevel = Mathf.InverseLerp(UnzoomedSize, ZoomedInSize, newOrthoSize);
				}
				else
				{
					_globalZoomLevel = -Mathf.InverseLerp(UnzoomedSize, ZoomedOutSize, newOrthoSize);
				}

				advancedWantedZoomOrthoSize = newOrthoSize;
			}
		}

		// Overwritten every frame, so a reset returns to the most recent camera position.
		if (UPDATE_UNZOOMED_ALWAYS)
		{
			lastUnzoomedPos = CameraPos;
		}

		if (StaticInput.IsFocusingOnGrid && !isZoomFollowing && StaticInput.CurrentInputSystem == InputSystem.Controller)
		{
			if (InputFocusGroup<MapTerrain>.isLerping && InputFocusGroupNonGeneric.manualFocus)
			{
				Vector3 screenPos = UIUtils.CursorScreenPos;

				int leftBound = 210;
				int rightBound = 160;
				int bottomBound = 130;
				int topBound = 130;

				// The margins are in pixels. When the controller cursor enters them, the camera
				// eases toward the hovered terrain at 0.3 of the distance.
				if (screenPos.x > Screen.width - rightBound || screenPos.x < leftBound || screenPos.y > Screen.height - topBound || screenPos.y < bottomBound)
				{
					if(Game.I.BuildingPlacementHandler.hoveredTerrain != null)
						FollowStep(Game.I.BuildingPlacementHandler.hoveredTerrain.tr, 0.3f);
				}
			}
		}

		if (!isZoomFollowing) return;
		if (zoomToTr == null) return;

		FollowStep();
	}

	private void FollowStep(Transform targetTransform = null, float distanceMultiplier = 1f)
	{
		// Follow steps are skipped during a zoom animation, because ZoomCO drives the position
		// then.
		if (this._isAnimatingZoom) return;

		if (PausedFollow)
			return;

		Vector3 gridTarget = Vector3.zero;

		if(targetTransform == null)
		{
			targetTransform = zoomToTr;
		}
		else
		{
			hasSnapped = false;
		}

		float distanceSqr = Vector2.SqrMagnitude(gridTarget - targetTransform.position);

		if (hasSnapped || distanceSqr < zoomFollowMagnetThreshold * zoomFollowMagnetThreshold)
		{
			// Once snapped, the camera stays locked to the target each frame until a new follow
			// starts or PauseFollowing clears this.
			hasSnapped = true;

			SetPos(targetTransform.position - Game.I.WorldPos, true);
			return;
		}

		//Speed depends on distance. The further away, the faster we go.
		float adaptedSpeedDistance = fastFollowDistance - zoomFollowMagnetThreshold;

		// Speed grows with squared distance. With threshold 0.1 and fastFollowDistance 2, a
		// squared distance of 4.01 gives (4.01 - 0.01) / 1.9 ≈ 2.1, kept within min and max follow
		// speed.
		float speed = Mathf.Clamp((distanceSqr - (zoomFollowMagnetThreshold * zoomFollowMagnetThreshold)) / adaptedSpeedDistance, minFollowSpeed, maxFollowSpeed);

		//Get direction to lerp
		Vector3 direction = targetTransform.position - gridTarget;
		float distanceToTarget = direction.magnitude;
		distanceToTarget *= distanceMultiplier;
		direction.Normalize();

		//Don't overshoot
		Vector3 target = CameraPos + direction * Mathf.Min(speed * Time.deltaTime, distanceToTarget);

		SetPos(target, true);
	}

	public override void SetPos(Vector3 p, bool moving = false)
	{
		if (this._isManual || upToLimit)
		{
			// Clamping applies only to manual moves or limited follows. The allowed half-range
			// grows with zoom: cameraScale is 1.5 at normal zoom, 2 when zoomed in and about 1.21
			// at full zoom-out. With GridViewX 10, normal zoom allows x in center ±15.
			var cameraScale = 1f + 0.5f * ZoomScale;

			var center = ViewCenter;

			p.x = Mathf.Clamp(p.x, -CameraZoomedLimitX * cameraScale + center.x, CameraZoomedLimitX * cameraScale + center.x);
			p.y = Mathf.Clamp(p.y, -CameraZoomedLimitY * cameraScale + center.y, CameraZoomedLimitY * cameraScale + center.y);
		}
		// The world transform is moved opposite to the camera position. CameraPos negates x and y
		// back, so both sides must keep this sign convention.
		var camP = new Vector3(-p.x, -p.y, Game.I.WorldPos.z);

		if (PixelPerfectPosition)
			pixelTransform.SetPos(camP, moving);
		else
			transform.position = camP;
	}

	private Vector3 CameraPos
	{
		get
		{
			// With pixel-perfect positioning this reads the smoothed position rather than the
			// snapped transform, so moves build on the unrounded value.
			Vector3 v3 = PixelPerfectPosition ? pixelTransform.smoothPos : tr.position;

			v3.x *= -1f;
			v3.y *= -1f;

			return v3;
		}
	}

	public Vector3 CurrentZoomPos => CameraPos;

	private Vector3 zoomFrom;
	private Vector3 zoomTo;
	private float orthoSizeFrom;
	private float orthoSizeTo;
	private Transform zoomToTr;
	private bool _isAnimatingZoom;
	private bool _isPerformingZoomCO;
	private bool _isManual;
	private float advancedWantedZoomOrthoSize;
	private float wantedManualSize = 0;

	private Vector3 lastUnzoomedPos;
	private bool isZoomFollowing;
	private Coroutine zoomFollowCo;
	private Coroutine zoomCo;
	private bool hasSnapped;

	public void EnableManualControl()
	{
		_manualControl = true;
	}

	private float _unzoomedOrthoSize;
	private float _globalZoomLevel;

	public static CameraZoomer I;

	private void ManualZoomIn()
	{
		// Sets the cooldown, so keyboard zoom waits 0.2 s before the next step.
		zoomCooldown = maxZoomCooldown;

		Vector3 pos = UIUtils.CursorScreenPos;

		if (ZoomAtCursor)
		{
			// Halves the cursor's offset from the screen center, so the zoom targets a point
			// between the center and the cursor.
			pos -= new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			pos /= 2;
			pos += new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		}

		Vector3 worldPos = Game.I.MainCamera.ScreenToWorldPoint(pos);

		ZoomTo(worldPos, true);

		if (ShouldHideMenusOnManualZoom)
		{
			Game.I.HideFrontMenus(false, true);
		}
	}

	public void ManualResetZoom()
	{
		zoomCooldown = maxZoomCooldown;

		ForceManualSizeToDefault();
		ResetZoom(true);

		if (ShouldHideMenusOnManualZoom)
		{
			Game.I.ShowFrontMenus(false);
		}
	}

	public void ManualZoomOut()
	{
		zoomCooldown = maxZoomCooldown;

		ZoomOut(true);

		if (ShouldHideMenusOnManualZoom)
		{
			Game.I.ShowFrontMenus(false);
		}
	}

	private bool _manualControl;

	public void StepManualControl()
	{
		if (!_manualControl)
			return;
	}

	public bool PausedFollow { get; set; }

	public void PauseFollowing()
	{
		PausedFollow = true;
		hasSnapped = false;
	}
}
