/*
 * A cutting object from a Shooter removes grass layers near its model each check. It then returns
 * itself to the shooter through ReBack once its power falls below the grass strength.
 */
using UnityEngine;
using Ixberex;
namespace SydaTia.Game
{
    public class cut
    {
        /// <summary>
        /// The model is moved to pos and must carry a Rigidbody, which Stop uses.
        /// </summary>
        public cut(bool IsAllCut,int effectindex,GameObject model , string ID, Shooter own ,int power, bool isMain = false,Vector3 pos=default(Vector3))
        {
            AllCut = IsAllCut;
            Power =  power;
            // Both counters start at 0, so the first grass cleared shows a coin effect and a grass
            // effect at once.
            EffectCoinLimit = EffectCount = 0;
            EffectIndex = effectindex;
            IsMain = isMain;
            Own = own;
            // Radius of the overlap sphere used to find grass.
            R =0.2125f;
            m_Model = model;
            Transform = m_Model.transform;
            m_Model.transform.position = pos;
            Rig =m_Model.GetComponent<Rigidbody>();
            LastTime = Time.time;
        }
      public  bool IsMain;
        public GameObject m_Model;
        public Transform Transform;
        public Rigidbody Rig;
        Vector3 Target;
      public  float R;
        float LastTime;
        int EffectCount;
        int EffectCoinLimit;
        int EffectIndex;
        int Power;
        int CurCut;
        Shooter Own;
        private int CurGrassS;
        bool AllCut;
        /// <summary>
        /// Zeroes velocity, hides the model and hands this object back to its shooter.
        /// </summary>
        public void Stop()
        {
            Rig.velocity = Vector3.zero;
            m_Model.SetActive(false);
            Own.ReBack(this);
        }
        public void CheckUpdate()
        {
            if (Transform == null)
                return;
            Collider[] colliderArr = Physics.OverlapSphere(this.Transform.position, R,  1 << LayerMask.NameToLayer("Grass"));   //检测所有重叠的物体是否是Grass 
            // The cut sound plays at most once every 0.1 seconds per cut.
            if (colliderArr.Length > 0 && Time.time - LastTime >= 0.1f)  //检测到碰撞的物体数量大于0    
            {
                TMonoSingleton<AudioMgr>.S.PlaySoundShoot("GrassV");
                LastTime = Time.time;
            }
            for (int i = 0; i < colliderArr.Length; i++)
            {
                    ///核弹&大宝剑
                    if (AllCut)
                    {
                        // In all-cut mode each touched grass loses one layer per check for one
                        // coin, with no power spent.
                        CurCut = 1;
                        for (int j = 0; j < CurCut; j++)
                        {
                            TMonoSingleton<GameCtrl>.S.AddCoin(1 ,Transform);
                            if (colliderArr[i].transform.childCount > 0)
                            {
                                colliderArr[i].transform.GetChild(0).transform.gameObject.SetActive(false);
                                if (colliderArr[i].transform.GetChild(0).transform.childCount > 0)
                                {
                                    colliderArr[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
                                    colliderArr[i].transform.GetChild(0).transform.GetChild(0).transform.SetParent(TMonoSingleton<GameCtrl>.S.GrassSkill003Root.transform);
                                }
                                // Moving the first child to DeathGrass takes it out of the grass,
                                // so the next GetChild(0) is the next layer.
                                colliderArr[i].transform.GetChild(0).transform.SetParent(TMonoSingleton<GameCtrl>.S.DeathGrass.transform);
                            }

                        }
                    }
                    else
                    {
                    CurGrassS = TMonoSingleton<GameCtrl>.S.CurGrassStrength;
                    int curChildCount = colliderArr[i].transform.childCount;
                    // Power/CurGrassS is integer division before the power of 0.4. For example,
                    // 32/1 gives 32^0.4 = 4 layers, and 10/3 gives 3^0.4 ≈ 1.55, so 1 layer.
                    int T = (int)Mathf.Floor(Mathf.Pow((Power) / CurGrassS, 0.4f));
                    CurCut = Mathf.Min(T, curChildCount);
                    if (CurCut <= 0)
                    {
                        // When not even one layer can be cut, the game is asked to prompt an
                        // upgrade.
                        TMonoSingleton<GameCtrl>.S.TipToLevelUp2Atr();
                    }
                    // Each layer cut costs one strength unit of power.
                    Power -= (CurCut )*CurGrassS;
                    for (int j = 0; j < CurCut; j++)
                    {
                        TMonoSingleton<GameCtrl>.S.AddCoin(  1  ,Transform);
                            if (colliderArr[i].transform.childCount > 0)
                            {
                                colliderArr[i].transform.GetChild(0).transform.gameObject.SetActive(false);
                                if (colliderArr[i].transform.GetChild(0).transform.childCount > 0)
                                {
                                    colliderArr[i].transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
                                    colliderArr[i].transform.GetChild(0).transform.GetChild(0).transform.SetParent(TMonoSingleton<GameCtrl>.S.GrassSkill003Root.transform);
                                }
                            colliderArr[i].transform.GetChild(0).transform.SetParent(TMonoSingleton<GameCtrl>.S.DeathGrass.transform);
                        }

                    }
                    }
                // Runs only when the grass has no layers left; the grass is then hidden and moved
                // to DeathGrass.
                if (colliderArr[i].transform.childCount<=0)
                {
                    EffectCount--;
                    EffectCoinLimit--;
                    // The coin effect shows on every fifth grass cleared after the first: the
                    // limit resets to 5 and counts down.
                    if (EffectCoinLimit <= 0)
                    {

                        EffectCoinLimit = 5;
                        GameObject Effect = TMonoSingleton<GameCtrl>.S.GetCoinShowEffect();
                        Effect.SetActive(true);
                        Vector3 From = colliderArr[i].transform.position + Vector3.up * 0.5f;
                        Effect.transform.position = From;
                        Effect.transform.SetParent(null);

                        // The coin effect moves to this fixed world point over 1 second, then
                        // returns to its pool.
                        Vector3 To = new Vector3(-0.38f, 5.82f, -7.55f);
                        ProcessFunction pf = new ProcessFunction(0, 0, 1f, 1f, (a) =>
                        {
                            Effect.transform.position = Vector3.Lerp(From, To, a);
                        }, () =>
                        {
                            Effect.transform.SetParent(TMonoSingleton<GameCtrl>.S.CoinShowEffectRoot.transform);
                            Effect.SetActive(false);
                        });


                    }
                    // The grass burst shows on every third grass cleared, on the same countdown
                    // pattern.
                    if (EffectCount <= 0)
                    {
                        EffectCount = 3;
                        GameObject Effect = TMonoSingleton<GameCtrl>.S.GetGrassEffect();
                        Effect.SetActive(true);
                        Effect.transform.position = colliderArr[i].transform.position + Vector3.up * 0.5f;
                        Effect.transform.SetParent(null);
                        ProcessFunction pf = new ProcessFunction(1, () =>
                     {
                         Effect.transform.SetParent(TMonoSingleton<GameCtrl>.S.GrassEffectRoot.transform);
                         for (int j = 0; j < Effect.transform.childCount; j++)
                         {
                             Effect.transform.GetChild(j).gameObject.SetActive(false);
                         }
                         Effect.SetActive(false);
                     });
                    }
                    colliderArr[i].transform.gameObject.SetActive(false);
                    colliderArr[i].transform.SetParent(TMonoSingleton<GameCtrl>.S.DeathGrass.transform);

                }
                // Stop ends this check at once, so any colliders left in the array are not
                // processed.
                if (Power < CurGrassS && !AllCut)
                {

                    Stop();
                    return;
                }

            }
        }
      
    }
}
