/*
 * Keeps the main game camera's rig following the Game_Manager object and switches the camera
 * between its scene placement and a DynamicCam-driven mode. Each LateUpdate first runs a one-time
 * setup that records Camera.main's parent, local position and field of view, finds the audio
 * listener point and adds a disabled DynamicCam. Nothing else happens until Game_Manager reports
 * it is initialised. After that the sky dome material is picked once, the background colour tracks
 * the day colour, and the rig is smoothed toward its target. The file also provides viewport
 * visibility and raycast helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Camera_Manager : MonoBehaviour
{
    public static Camera_Manager _Camera_Manager;

    public Transform _ThisT;
    public MeshRenderer _SkyBallMR;
    public List<Material> l_SkyBallDayM = new List<Material>();
    public List<Material> l_SkyBallNightM = new List<Material>();
    public Camera _GameCam;
    public Transform _GameCamT;
    public Transform _GameCamOriginRootT;
    public Vector3 _GameCamLocalPos;
    public float _GameCamFov;

    //카메라 위치 조절
    public Vector3 _CamSlidePos = Vector3.zero;

    //카메라 상대 위치
    public Vector3 _CamLocalPos = Vector3.zero;
    /// <summary>
    /// Trails _CamLocalPos at 100 units per second in CamPosControl, so offset changes glide
    /// instead of jumping.
    /// </summary>
    public Vector3 _NowCamLocalPos = Vector3.zero;

    //카메라 스피드
    public float _CamSpeed = 120f;
    public float _MaxCamSpeed = 300f;
    public float _MinCamSpeed = 50f;
    float _CamSmoothTime = 0.5f;
    /// <summary>
    /// SmoothDamp keeps its velocity here between frames, so it must not be reset each frame.
    /// </summary>
    Vector3 _CamVelocity = Vector3.zero;

    //역동적인 카메라 이벤트
    public bool _IsDynamicGameCam;
    Transform _AudioListenerT;
    public Vector3 _AudioListenerLocalPos;
    DynamicCam _DynamicCam;

    //초기화 체크
    bool _InitStatusEnd;

    public void CamLocalPosControl(Vector3 pos)
    {
        _CamLocalPos = pos;
    }

    /// <summary>
    /// Distance the trailing offset still has to cover: target (0,10,0) with current (0,4,0) gives
    /// 6, and 0 once it has arrived.
    /// </summary>
    public float LastCamLocalPos()
    {
        return (_CamLocalPos - _NowCamLocalPos).magnitude;
    }

    void Start()
    {

    }



    public bool IsInitStatusEnd()
    {
        return _InitStatusEnd;
    }

    /// <summary>
    /// Called from every LateUpdate and only does work the first time. It needs a camera tagged
    /// MainCamera, because Camera.main returns null otherwise.
    /// </summary>
    void InitStatus()
    {
        if (IsInitStatusEnd()) return;

        // The static reference is only set on this object's first LateUpdate, which is why
        // Fade_Manager checks it for null.
        _Camera_Manager = this;
        _ThisT = transform;

        //게임 카메라
        _GameCam = Camera.main;
        _GameCamT = _GameCam.transform;
        // The original parent, local position and field of view are stored so ReturnGameCam can
        // put the camera back after free camera mode.
        _GameCamOriginRootT = _GameCamT.parent;
        _GameCamLocalPos = _GameCamT.localPosition;
        _GameCamFov = _GameCam.fieldOfView;

        //오디오 리스너
        _AudioListenerT = _ThisT.FindChild("AudioListenerPoint");


        //역동적인 카메라 이벤트
        _IsDynamicGameCam = false;
        _DynamicCam = _GameCamT.GetComponent<DynamicCam>();
        // The component is disabled at once and only enabled by DynamicCamControl(true).
        if (_DynamicCam == null) _DynamicCam = _GameCamT.gameObject.AddComponent<DynamicCam>();
        _DynamicCam.enabled = false;


        _InitStatusEnd = true;
    }

    bool ManagerInitCheck()
    {
        if (Game_Manager._Game_Manager == null ||
            !Game_Manager._Game_Manager.IsInitStatusEnd())
            return false;

        return true;
    }

    /// <summary>
    /// Returns once _SkyBallMR is set, so a random material is picked only on the first frame. A
    /// renderer assigned in the inspector skips the whole method. An empty material list for the
    /// chosen day type throws.
    /// </summary>
    void SetSkyDome()
    {
        if (_SkyBallMR != null)
            return;

        //스카이 돔
        _SkyBallMR = _ThisT.FindChild("AngleRoot/Skyball_WithoutCap").GetComponent<MeshRenderer>();

        if (Load_Manager._Load_Manager._LocalGame_Data._LevelData._DayType.Equals("Day"))
        {
            _SkyBallMR.material = l_SkyBallDayM[Random.Range(0, l_SkyBallDayM.Count)];
        }
        else
        {
            _SkyBallMR.material = l_SkyBallNightM[Random.Range(0, l_SkyBallNightM.Count)];
        }

        Color skyColor = Load_Manager._Load_Manager._LocalGame_Data.GetDayColor();
        // Reading renderer.material gives this renderer its own material instance. The fog colour
        // is set only here, while the background colour is updated every frame.
        _SkyBallMR.material.SetColor("_FogColor", skyColor);
    }




    void LateUpdate()
    {
        InitStatus();

        if (!IsInitStatusEnd()) return;

        // CamPosControl reads Game_Manager's transform, so the rest of the frame waits for that
        // manager.
        if (!ManagerInitCheck()) return;


        //스카이 돔 색변경
        SetSkyDome();

        _GameCam.backgroundColor = Load_Manager._Load_Manager._LocalGame_Data.GetDayColor();


        CamPosControl();

        InputDynamicCam();
    }


    /// <summary>
    /// Passing true re-parents the camera under this rig, keeping its current local pose, then
    /// resets and enables DynamicCam. Passing false restores the saved placement and disables
    /// DynamicCam.
    /// </summary>
    public void DynamicCamControl(bool check)
    {
        _IsDynamicGameCam = check;
        if (_IsDynamicGameCam)
        {
            TargetGameCam(_ThisT, false);
            _DynamicCam.InitStatus();
            _DynamicCam.enabled = true;
        }
        else
        {
            ReturnGameCam();
            _DynamicCam.enabled = false;
        }
    }

    void InputDynamicCam()
    {
        if (!_IsDynamicGameCam) return;
        // A left click that UI_Manager does not claim restarts DynamicCam.
        if (Input.GetMouseButtonDown(0) && !UI_Manager._UI_Manager.UIClickCheck())
        {
            _DynamicCam.InitStatus();
        }
    }

    public void TargetGameCam(Transform targetT, bool initPos)
    {
        _GameCamT.parent = targetT;
        if (initPos)
        {
            _GameCamT.localPosition = Vector3.zero;
            _GameCamT.localRotation = Quaternion.identity;
        }


        // The listener point becomes a child of the camera at zero offset, so sound is heard from
        // the camera's position.
        _AudioListenerT.parent = _GameCamT;
        _AudioListenerT.localPosition = Vector3.zero;
        _AudioListenerT.localRotation = Quaternion.identity;
    }


    public void ReturnGameCam()
    {
        _GameCamT.parent = _GameCamOriginRootT;
        _GameCamT.localPosition = _GameCamLocalPos;
        // Rotation is set to identity rather than a saved value. The listener goes back under the
        // rig at _AudioListenerLocalPos, which InitStatus never captures.
        _GameCamT.localRotation = Quaternion.identity;
        _GameCam.fieldOfView = _GameCamFov;

        _AudioListenerT.parent = _ThisT;
        _AudioListenerT.localPosition = _AudioListenerLocalPos;
    }


    void CamPosControl()
    {
        // At deltaTime 0.02 the offset moves at most 2 units toward its target this frame.
        _NowCamLocalPos = Vector3.MoveTowards(_NowCamLocalPos, _CamLocalPos, Time.deltaTime * 100f);
        // Target = Game_Manager position + trailing offset + slide offset. Damping takes about 0.5
        // s and speed is capped at _CamSpeed units per second.
        _ThisT.position = Vector3.SmoothDamp(_ThisT.position,
                                                      Game_Manager._Game_Manager._ThisT.position +
                                                      _NowCamLocalPos + _CamSlidePos,
                                                      ref _CamVelocity,
                                                      _CamSmoothTime,
                                                      _CamSpeed,
                                                      Time.deltaTime);
    }

    //카메라 위치 안에 오브젝트가 들어왔는지 체크하기
    public bool CamAreaCheck(Transform targetT)
    {
        Vector3 point = CamAreaConvert(targetT);
        // Viewport x and y lie strictly between 0 and 1 on screen. z > 0 means the point is in
        // front of a perspective camera. A point at (0.5,0.5,-3) is behind it and gives false;
        // orthographic cameras skip the z test.
        if ((_GameCam.orthographic || point.z > 0f) && (point.x > 0 && point.x < 1) && (point.y > 0 && point.y < 1))
        {
            return true;
        }
        return false;
    }

    public Vector3 CamAreaConvert(Transform targetT)
    {
        return _GameCam.WorldToViewportPoint(targetT.position);
    }



    //레이 충돌 체크
    public RaycastHit RayCheck(int layerMask)
    {
        Vector3 mousePos = Input.mousePosition;
        // Casts from the mouse position on the near clip plane into the scene.
        Ray ray = _GameCam.ScreenPointToRay(new Vector3(mousePos.x, mousePos.y, _GameCam.nearClipPlane));

        return RayCheck(ray, layerMask);
    }
    public RaycastHit RayCheck(Vector3 direction, int layerMask)
    {
        Ray ray = new Ray(_GameCamT.position, direction);
        return RayCheck(ray, layerMask);
    }

    public RaycastHit RayCheck(Ray ray, int layerMask)
    {
        RaycastHit hit = new RaycastHit();
        // The bool result is discarded; with no hit the returned struct is default and its
        // collider is null. Range is unlimited.
        Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask);
        return hit;
    }
}
