/*
 * Runs a timed cloud-particle fade that hides the moment planes are moved. FadeOutCheck switches
 * the object on, schedules a start time after the requested interval and an end ten seconds later,
 * plays the particles and turns on cloud audio. While active and once Game_Manager and
 * Camera_Manager are ready, LateUpdate keeps it at the camera rig. When the start time passes, it
 * calls PlanePositionSort with the latest requested point, then deactivates after the end time.
 */
using UnityEngine;

public class Fade_Manager : MonoBehaviour
{
    public static Fade_Manager _Fade_Manager;

    public Transform _ThisT;
    public ParticleSystem _FadeParticle;
    public float _EventStartTime;
    public float _EventEndTime;
    public Vector3 _EventPoint;

    //초기화 체크
    bool _InitStatusEnd;

    void Start()
    {

    }
    public bool IsInitStatusEnd()
    {
        return _InitStatusEnd;
    }

    void InitStatus()
    {
        if (Game_Manager._Game_Manager == null ||
            !Game_Manager._Game_Manager.IsInitStatusEnd())
            return;

        if (IsInitStatusEnd()) return;

        _Fade_Manager = this;
        _ThisT = transform;
        _FadeParticle = _ThisT.GetChild(0).GetComponent<ParticleSystem>();
        // Once inactive, LateUpdate stops running until FadeOutCheck turns the object back on.
        gameObject.SetActive(false);

        _InitStatusEnd = true;
    }

    bool ManagerInitCheck()
    {
        if (Camera_Manager._Camera_Manager == null ||
            !Camera_Manager._Camera_Manager.IsInitStatusEnd())
            return false;

        return true;
    }



    void LateUpdate()
    {
        InitStatus();

        if (!IsInitStatusEnd()) return;

        if (!ManagerInitCheck()) return;

        FadeControl();
    }

    public void FadeControl()
    {
        _ThisT.position = Camera_Manager._Camera_Manager._ThisT.position;

        // A start time above zero marks a pending relocation; zeroing it makes the relocation run
        // only once per fade.
        if (_EventStartTime > 0 && _EventStartTime < Time.time)
        {
            _EventStartTime = 0;
            _FadeParticle.Stop();


            //평면 위치 재배치
            Game_Manager._Game_Manager.PlanePositionSort(_EventPoint);


            Audio_Manager._Audio_Manager.FadeCloudControl(false);
        }

        if (_EventEndTime < Time.time)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called at time 5 with interval 2: start 7, end 17. Calls return false before 7 and true
    /// after, until LateUpdate zeroes the start time, after which a call begins a new fade.
    /// </summary>
    public bool FadeOutCheck(float timeInterval, Vector3 pos)
    {
        // A request after the last relocation (start time 0) starts a new fade, even while the
        // clouds of the last one are still clearing.
        if (!gameObject.activeSelf || _EventStartTime == 0)
        {
            gameObject.SetActive(true);
            _EventStartTime = Time.time + timeInterval;
            _EventEndTime = _EventStartTime + 10f;
            _FadeParticle.Play(); 

            Audio_Manager._Audio_Manager.FadeCloudControl(true);
        }

        // Overwritten on every call, so the relocation uses the last point passed before the start
        // time.
        _EventPoint = pos;

        if (_EventStartTime < Time.time)
        {
            return true;
        }
        return false;
    }
}
