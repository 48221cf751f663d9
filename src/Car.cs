/*
 * A car drives a loop of waypoints, the children of GameCtrl.CarPoint, and cuts any Grass-layer
 * object that its small sphere touches. The caller runs UpdateCheck each frame. That call
 * refreshes the speed inputs and, while grass is left, steers and moves the car through
 * CheckForwardGrass and RotationCheck. When GrassRoot runs out of children, Init rewinds and hides
 * the car and leaves updates off until Start is called. Speed switches between a fast cruise while
 * no grass is near ahead and a slower cutting speed that depends on power, grass strength and
 * layer count.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The car's state is plain fields, so the caller must create it and then drive it by calling
    /// UpdateCheck each frame.
    /// </summary>
    public class Car
    {
        private int Power = 6;
        public Transform m_Transform;
        public GameObject m_Model;
        /// <summary>
        /// Grass spacing scales both the cruise speed and the cutting speed.
        /// </summary>
        private float GrassJianGe = GameCtrl.GRASS_SPACE;
        public float Cutcd;
        private float LastCutTime;
        private NewGamingPanel GamingPanel;
        /// <summary>
        /// Distance between the waypoint just reached and the next one, recomputed on each arrival.
        /// </summary>
        private float CurDis = 9;
        private ProcessFunction RotationPF;
        /// <summary>
        /// Yaw angles are read from index 1 on. Index goes back to 1 once it reaches the list's
        /// count of 7.
        /// </summary>
        List<Vector3> NextDir = new List<Vector3>()
        { new Vector3(0f, 45f, 0f), new Vector3(0f, 135f, 0f), new Vector3(0f, 225f,0f), new Vector3(0f, 315f,0f)
            ,new Vector3(0f, 225f,0f), new Vector3(0f, 135f,0f), new Vector3(0f, 45f,0f)
        };
        List<bool> AtOnceRotation = new List<bool>()
        { false,false, true,false ,true,false
        };
        /// <summary>
        /// Cutting speed. FinalSpeed never drops below it, even when grass blocks the ray.
        /// </summary>
        private float MoveSpeed;
        private int CurCut;
        private int CurGrassS;
        private int CurGrassC;
        private bool isRoatation = false;
        private bool isUpSpeed = false;
        private Ray For;
        private RaycastHit hit;
        private RaycastHit[] hits;
        /// <summary>
        /// Index of the waypoint just reached; 0 is the lap start.
        /// </summary>
        private int Disindex = 0;
        private int Index = 0;
        /// <summary>
        /// Counts waypoint arrivals in the current lap and triggers the lap reset at 35.
        /// </summary>
        private int IndexALL = 0;
        private Vector3 LastRotation;
        private Vector3 LastPos;
        private Vector3 NextPos;
        private float LastRayCheckTime = 0;
        private Vector3 StartPos;
        private bool IsCanUpdate = false;
        /// <summary>
        /// Cruise speed, set to 0 while the forward ray finds grass within 2 units.
        /// </summary>
        private float TempSpeed;
        private int effectIndex = 0;
        private float CutVedioLastTime;
        private GameObject RoadRoot;
        /// <summary>
        /// Creates the model from a Resources path and places it at the given pose, not at waypoint
        /// 0. It then heads for waypoint 1 with updates on.
        /// </summary>
        public Car(string modelID,float cutcd,Vector3 pos,Vector3 rot)
        {

            IsCanUpdate = false;
            m_Model = Object.Instantiate(Resources.Load(modelID)) as GameObject;
            Cutcd = cutcd;
            RoadRoot = TMonoSingleton<GameCtrl>.S.CarPoint;
            m_Transform = m_Model.transform;
            // The car is detached from any parent, so the position and rotation set next are world
            // values.
            m_Transform.transform.SetParent(null);
            m_Transform.transform.localRotation = Quaternion.Euler(rot);
            StartPos = m_Transform.position = pos;
            effectIndex = 0;
            CurGrassS = TMonoSingleton<GameCtrl>.S.CurGrassStrength;
            Power = TDManualStrengthTable.GetData(DataClassHandler<GameData>.data.fireAutomaticData.FireAutoLv).strength;
            CurGrassC = TDMissionTable.GetData(DataClassHandler<GameData>.data.GetCurMissionNum() + 1).pliesNumber;
            GrassJianGe = GameCtrl.GRASS_SPACE;
            // Power 6, strength 1, 2 layers gives 3, so 3 * 0.36 * 0.3 = 0.324 per second. The cap
            // of 30 limits this to 3.24. Power below strength × layers still gives a slow speed
            // (6 / 4 / 3 = 0.5).
            MoveSpeed = Mathf.Min((float)Power / CurGrassS / CurGrassC, 30) * GrassJianGe*0.3f;
            TempSpeed = 10*GrassJianGe;
            LastPos = m_Transform.position;
            Disindex = 0;
            // CarPoint needs at least two children here, and RotationCheck later reads up to child
            // 36.
            CurDis = Vector3.Distance(pos, RoadRoot.transform.GetChild(1).position);
            NextPos = RoadRoot.transform.GetChild(1).position;
            Index = 1;
            IndexALL = 0;
            LastRotation = rot;
            IsCanUpdate = true;
        }
        /// <summary>
        /// Rewinds to waypoint 0 facing 45° and hides the model, but leaves IsCanUpdate false. The
        /// car stays idle until Start is called.
        /// </summary>
        public void Init()
        {
            IsCanUpdate = false;
            m_Model.SetActive(false);
            m_Transform.position = RoadRoot.transform.GetChild(0).position;
            m_Transform.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, 0f));
            NextPos = RoadRoot.transform.GetChild(1).position;
            LastRotation = new Vector3(0f, 45f, 0f);
            IndexALL = 0;
            LastPos = m_Transform.position;
            Disindex = 0;
            CurDis = Vector3.Distance(RoadRoot.transform.GetChild(0).position, RoadRoot.transform.GetChild(1).position);
            Index = 1;
        }
        /// <summary>
        /// Does the same rewind as Init without hiding the model, then turns updates back on.
        /// </summary>
        public void Start()
        {
            LastRotation = new Vector3(0f, 45f, 0f);
            IndexALL = 0;
            m_Transform.position = RoadRoot.transform.GetChild(0).position;
            LastPos = m_Transform.position;
            NextPos = RoadRoot.transform.GetChild(1).position;
            Disindex = 0;
            CurDis = Vector3.Distance(RoadRoot.transform.GetChild(0).position, RoadRoot.transform.GetChild(1).position);
            Index = 1;
            m_Transform.transform.localRotation = Quaternion.Euler(new Vector3(0f, 45f, 0f));
            IsCanUpdate = true;
        }
        public void UpdateCheck()
        {
            if (IsCanUpdate)
            {
                // With no grass left, the next ground is requested and the car is parked through
                // Init.
                if (TMonoSingleton<GameCtrl>.S.GrassRoot.transform.childCount <= 0)
                {
                    TMonoSingleton<GameCtrl>.S.UpGround2Creat(false);
                    Init();
                    return;
                }
                if (!m_Model.activeInHierarchy)
                {

                    // Shows the model again after a lap reset, because the Init call inside that
                    // reset hid it.
                    m_Model.SetActive(true);
                }
                // Recomputed every call, but from Power, CurGrassS and CurGrassC as they were last
                // refreshed.
                MoveSpeed = Mathf.Min((float)Power / CurGrassS / CurGrassC, 30) * GrassJianGe*0.3f;


                // Power, strength and layer count are re-read from the tables at most once every
                // Cutcd seconds.
                if (Time.time - LastCutTime > Cutcd)
                {

                    LastCutTime = Time.time;
                    CurGrassS = TMonoSingleton<GameCtrl>.S.CurGrassStrength;
                    Power = TDManualStrengthTable.GetData(DataClassHandler<GameData>.data.fireAutomaticData.FireAutoLv).strength;
                    CurGrassC = TDMissionTable.GetData(DataClassHandler<GameData>.data.GetCurMissionNum() + 1).pliesNumber;

                }
                if (!isRoatation)
                {
                    CheckForwardGrass();
                }
            }
        }
        void CheckForwardGrass()
        {
            // Grass within 0.25 units of the car's pivot is cut outright, whatever its strength.
            Collider[] grassSet = Physics.OverlapSphere(m_Transform.position, 0.25f,  1 << LayerMask.NameToLayer("Grass"));
            if (grassSet.Length > 0)
            {
                for (int i = 0; i < grassSet.Length; i++)
                {
                    //……………………切草
                    TMonoSingleton<GameCtrl>.S.AddCoin(grassSet[i].transform.childCount, m_Transform);
                    // The coins equal the grass's number of child layers. If the top layer has a
                    // child, that child is hidden and moved under GrassSkill003Root.
                    if (grassSet[i].transform.GetChild(grassSet[i].transform.childCount - 1).childCount > 0)
                    {
                        grassSet[i].transform.GetChild(grassSet[i].transform.childCount - 1).GetChild(0).gameObject.SetActive(false);
                        grassSet[i].transform.GetChild(grassSet[i].transform.childCount - 1).GetChild(0).transform.SetParent(TMonoSingleton<GameCtrl>.S.GrassSkill003Root.transform);
                    }
                    // The whole grass object is hidden and moved to DeathGrass. Leaving GrassRoot
                    // shrinks the count that UpdateCheck tests.
                    grassSet[i].transform.gameObject.SetActive(false);


                    grassSet[i].transform.SetParent(TMonoSingleton<GameCtrl>.S.DeathGrass.transform);
                }
                // The cut sound plays at most once every 0.5 seconds, however many grasses are
                // hit.
                if (Time.time - CutVedioLastTime >= 0.5f)
                {
                    TMonoSingleton<AudioMgr>.S.PlaySoundShoot("GrassV");
                    CutVedioLastTime = Time.time;
                }   

                ///特效
                GameObject Effect = TMonoSingleton<GameCtrl>.S.GetGrassEffect();
                // A pooled grass effect is placed 0.5 units above the car. Its particle collision
                // plane is set to the floor's first child, so particles stop at ground level.
                Effect.SetActive(true);


                Effect.transform.GetChild(effectIndex).GetComponent<ParticleSystem>().collision.SetPlane(0,
                    TMonoSingleton<GameCtrl>.S.Floor.transform.GetChild(0).transform);
                Effect.transform.position = m_Transform.position + (Vector3.up * 0.5f);
                Effect.transform.SetParent(null);

                // After 1 second the effect returns under GrassEffectRoot, with its children and
                // itself turned off for reuse.
                ProcessFunction Pf = new ProcessFunction(1f, () =>
                {
                    Effect.transform.SetParent(TMonoSingleton<GameCtrl>.S.GrassEffectRoot.transform);
                    for (int i = 0; i < Effect.transform.childCount; i++)
                    {
                        Effect.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    Effect.SetActive(false);
                });
            }

            // The forward ray is cast only every 0.1 seconds from the model's first child. Between
            // casts, TempSpeed keeps its last value.
            if (Time.time - LastRayCheckTime > 0.1f)
            {
                For = new Ray(m_Transform.GetChild(0).position, m_Transform.forward);
                Debug.DrawRay(For.origin, For.direction, Color.blue);
                if (Physics.Raycast(For, out hit, 100, 1 << LayerMask.NameToLayer("Grass")))
                {
                    // Grass farther than 2 units keeps cruise speed. Closer grass drops TempSpeed
                    // to 0, so MoveSpeed takes over.
                    if (hit.distance > 2f)
                    {
                        TempSpeed = 10 * GrassJianGe;
                    }
                    else
                    {
                        TempSpeed = 0;
                    }
                }
                else
                {
                    TempSpeed = 10 * GrassJianGe;
                }
                LastRayCheckTime = Time.time;
            }
            RotationCheck();

            // For example, a GRASS_SPACE of 0.36 gives a cruise speed of 3.6. Near grass with a
            // MoveSpeed of 0.324, the car moves at 0.324.
            float FinalSpeed = Mathf.Max(TempSpeed, MoveSpeed);
            Vector3 moveDir = (NextPos - m_Transform.position).normalized;

            m_Transform.position += moveDir * FinalSpeed * Time.deltaTime;
            // The car faces its travel direction directly. The NextDir angles are not applied to
            // the transform here.
            m_Transform.forward = moveDir;

        }
        /// <summary>
        /// On coming within 0.1 units of the target waypoint, the next target is chosen and the lap
        /// counters advance.
        /// </summary>
        void RotationCheck()
        {
            if (Vector3.Distance(m_Transform.position, NextPos) <= 0.1f)
            {
                isRoatation = true;
                int DirIndex = 0;
                Disindex++;
                // For example, Disindex 5 gives target 6, and Disindex 36 gives 37, clamped to 36.
                // Only Disindex 37 wraps the target back to 0.
                DirIndex = Disindex + 1;
                if (Disindex == 37)
                {
                    DirIndex = 0;
                }
                DirIndex = Mathf.Min(DirIndex, 36);
                NextPos = RoadRoot.transform.GetChild(DirIndex).position;
                CurDis = Vector3.Distance(RoadRoot.transform.GetChild(Disindex).position, RoadRoot.transform.GetChild(DirIndex).position);
                if (Index >= NextDir.Count)
                {
                    Index = 1;
                }

                // On the 36th arrival, Disindex is 36. If grass remains, the lap restarts at
                // waypoint 0 rather than going on past the clamped last waypoint.
                if (IndexALL >= 35 && TMonoSingleton<GameCtrl>.S.GrassRoot.transform.childCount > 0)
                {

                    Index = 1;
                    IndexALL = 0;
                    LastRotation = new Vector3(0f, 45f, 0f);
                    Init();
                    Start();
                    isRoatation = false;

                    return;
                }

                LastPos = m_Transform.position;
                LastRotation = m_Transform.forward;

                // This overwrites the forward vector stored just above with the next angle from
                // NextDir.
                LastRotation = NextDir[Index];
                Index++;
                IndexALL++;
                isRoatation = false;
            }
        }
    }
}
