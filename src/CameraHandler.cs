/*
 * Pans and zooms an orthographic camera with touch or mouse input. Panning works only while
 * cameraActive is true, and GameRoom's state-change event sets it to true only in the WAITING and
 * SELECTROOM states. Each pan is clamped to fixed x and y bounds, and the orthographic size is
 * clamped to 3 to 25. No input is handled while the tutorial is on.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour 
{
	private Camera cam;
	private Vector3 lastPanPosition;
	private int panFingerId;
	private bool wasZoomingLastFrame;
	private Vector2[] lastZoomPositions;
	private static readonly float PanSpeed = 13f;
    private static readonly float ZoomSpeedTouch = 0.1f;
    private static readonly float ZoomSpeedMouse = 5f;
    private static readonly float[] BoundsX = new float[] { -10f, 10f };
    private static readonly float[] BoundsY = new float[] { -18f, 18f };
    private static readonly float[] ZoomBounds = new float[] { 3f, 25f };
	[HideInInspector]
	public bool cameraActive;

	private float ratio = 1.5f;

	void Awake()
	{
		cam = GetComponent<Camera>();
		float width = Screen.width;
		float height = Screen.height;
		ratio = height / width;
	}

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps a disabled camera from reacting
        // to state changes.
        GameRoom.OnChangeGameState += ChangeGameState;
    }

    void OnDisable()
    {
        GameRoom.OnChangeGameState -= ChangeGameState;
    }

	void ChangeGameState()
	{
		// Resetting to false first means every state other than the two below disables panning.
		cameraActive = false;
		
		if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.WAITING)
		{
			cameraActive = true;
			// Entering WAITING while zoomed in closer than size 8 resets the size to 13.
			if (cam.orthographicSize < 8)
			{
				cam.orthographicSize = 13;
			}
		}

		if (GameRoom.instance.currentGameStatus == GameRoom.GameStatus.SELECTROOM)
		{
			cameraActive = true;
		}
	}

	void Update()
	{
		if (GameConstants.tutorialOn)
		{
			return;
		}

		// WebGL always uses the mouse path, even on touch devices.
		if (Input.touchSupported && Application.platform != RuntimePlatform.WebGLPlayer)
        {
            HandleTouch();
        }
        else
        {
            HandleMouse();
        }
	}

	void HandleTouch()
    {
        switch (Input.touchCount)
        {
            case 1:
                {
                    // Clearing the flag makes the next two-finger gesture record a fresh baseline
                    // instead of comparing against stale positions.
                    wasZoomingLastFrame = false;

					if (cameraActive == false)
					{
						return;
					}

                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        lastPanPosition = touch.position;
                        panFingerId = touch.fingerId;
                    }
                    else if (touch.fingerId == panFingerId && touch.phase == TouchPhase.Moved)
                    {
                        PanCamera(touch.position);
                    }

                    break;
                }
            case 2:
                {
                    Vector2[] newPositions = new Vector2[] { Input.GetTouch(0).position, Input.GetTouch(1).position };
                    // The first two-finger frame only records positions, so the zoom does not
                    // jump.
                    if (!wasZoomingLastFrame)
                    {
                        lastZoomPositions = newPositions;
                        wasZoomingLastFrame = true;
                    }
                    else
                    {
                        float newDistance = Vector2.Distance(newPositions[0], newPositions[1]);
                        float oldDistance = Vector2.Distance(lastZoomPositions[0], lastZoomPositions[1]);
                        // Spreading the fingers gives a positive offset, which shrinks the size
                        // and zooms in. For example, 50 pixels wider × 0.1 reduces the size by 5.
                        float offset = newDistance - oldDistance;

                        ZoomCamera(offset, ZoomSpeedTouch);

                        lastZoomPositions = newPositions;
                    }
                    break;
                }
            default:
                {
                    wasZoomingLastFrame = false;
                    break;
                }
        }
    }

    void HandleMouse()
    {
        // Scroll zoom runs before the cameraActive check, so it still works when panning is off.
        float offset = Input.GetAxis("Mouse ScrollWheel");
        ZoomCamera(offset, ZoomSpeedMouse);

		if (cameraActive == false)
		{
			return;
		}

        if (Input.GetMouseButtonDown(0))
        {
            lastPanPosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            PanCamera(Input.mousePosition);
        }
    }

    void PanCamera(Vector3 newPanPosition)
    {
		// The drag is converted to viewport units and reversed, so the view follows the finger. A
		// full-width drag moves 13 world units in x, and y is doubled, so a full-height drag moves
		// 26.
		Vector3 offset = cam.ScreenToViewportPoint(lastPanPosition - newPanPosition);
        Vector3 move = new Vector3(offset.x * PanSpeed, offset.y * PanSpeed * 2f, 0);

        transform.Translate(move, Space.World);

        Vector3 pos = transform.position;
        // Clamping after the translate keeps the camera inside ±10 in x and ±18 in y.
        pos.x = Mathf.Clamp(transform.position.x, BoundsX[0], BoundsX[1]);
        pos.y = Mathf.Clamp(transform.position.y, BoundsY[0], BoundsY[1]);
        transform.position = pos;

        lastPanPosition = newPanPosition;
    }

    void ZoomCamera(float offset, float speed)
    {
        if (offset == 0)
        {
            return;
        }

        // Example: size 13 with a scroll of 0.1 × 5 gives 12.5.
        cam.orthographicSize = Mathf.Clamp(cam.orthographicSize - offset * speed, ZoomBounds[0], ZoomBounds[1]);
    }
}
