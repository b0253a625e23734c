/*
 * Spawns and recycles coins, soul shards and pickups along road tiles. Update adds a random batch
 * of coins to a pending count about every CoinSpwnRate seconds, and a repeating PlacePickUp call
 * may arm a pickup. ProcessTile, given a tile and a lane placement, spends that pending count by
 * walking a helper transform along the tile's rail spline and dropping a coin every
 * CoinDispence_Distanse units; LastMovment carries the leftover distance into the next walk. Coins
 * and shards are pooled as inactive children of this object through the Fetch and Return methods.
 * Last-coin and lane state is kept separately for the main path and for the left and right
 * branches, and SelectSpin copies a chosen branch's state into the main one. Start must run first,
 * because it resolves every collaborator by scene object name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Core_CoinControlSc : MonoBehaviour
{
    /// <summary>
    /// Average number of seconds between coin batches; Update moves each interval by up to one
    /// second either way.
    /// </summary>
    public float CoinSpwnRate = 8;
    /// <summary>
    /// Inactive coins kept for reuse: ReturnCoin appends to this list and FetchCoin takes from the
    /// front.
    /// </summary>
    List<Core_CoinSc> CoinPool = new List<Core_CoinSc>();
    List<GameObject> ShardPool = new List<GameObject>();
    Core_SesStatControlSc SSC;
    Core_TutorialControlSc TC;
    Core_BoostDataSc BD;
    BirdPoolSc BP;
    Core_LevelControlSc LC;
    public Transform CoinPref;
    public Transform ShardPref;
    Transform CoinDispenser;
    /// <summary>
    /// Spline progress passed by ref to Spline.MoveOnPath; it is reset to 0 at the start of each
    /// rail walk.
    /// </summary>
    float Path_Pos;
    /// <summary>
    /// Spacing between consecutive coins along a rail; a walk also stops once the cursor is within
    /// this distance of the rail's last point.
    /// </summary>
    public float CoinDispence_Distanse;
    public float CoinDispence_RotSpeed;
    public bool CoinDispence_CurveAffectRot;
    public float CoinDispence_LineChangeSpeed;
    public float CoinDispence_SpinDifference;
    public AnimationCurve CoinDispence_DefaultJump;
    /// <summary>
    /// Most recent coin on the main path, then on the left (LastCoinL) and right (LastCoinR)
    /// branches; each new coin's mesh spin is that coin's spin plus CoinDispence_SpinDifference, so
    /// a row spins in a staggered wave.
    /// </summary>
    Core_CoinSc LastCoin;
    Core_CoinSc LastCoinL;
    Core_CoinSc LastCoinR;
    int LastPickUp;
    /// <summary>
    /// Distance carried from one rail walk to the next: after a walk it holds the gap left between
    /// the cursor and the rail end, and the next walk shortens its first step by that amount so
    /// spacing stays even across tile joins.
    /// </summary>
    float LastMovment;
    /// <summary>
    /// Lane offsets, in multiples of RoadWith, last used on the main path and on the left and right
    /// branches.
    /// </summary>
    int CoinXPos;
    int CoinXPosL;
    int CoinXPosR;
    int TrgXPos;
    /// <summary>
    /// Lateral lane width, copied from the controls' ZWidth in Start.
    /// </summary>
    float RoadWith;
    bool ChangePos;
    float LastCoinSpawn;
    GUIText CoinsDebugDisp;
    public bool PickUpPending;
    /// <summary>
    /// Coins still owed to the track; RandomCoins and the branch bonuses add to it, and ProcessTile
    /// subtracts one for each coin it places.
    /// </summary>
    public int CoinsForPlasement;
    public Core_PickUpMasterSc PickUpM;
    /// <summary>
    /// Read positions in c_PatternLevel1 and c_PatternLevel2; GetCoinLevel steps through each array
    /// and wraps to 0 at its end, so the levels repeat in a cycle.
    /// </summary>
    int c_level_1Counter;
    int c_level_2Counter;
    public int[] c_PatternLevel1;
    public int[] c_PatternLevel2;

    public virtual void Start()
    {
        // Collaborators are found by object name; if an object is missing, Find returns null and
        // the GetComponent call throws.
        SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        TC = (Core_TutorialControlSc)GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
        BD = (Core_BoostDataSc)GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        BP = (BirdPoolSc)GameObject.Find("BirdPool").GetComponent(typeof(BirdPoolSc));
        LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        // An empty helper object that serves as the cursor MoveOnPath advances along each rail.
        CoinDispenser = new GameObject().transform;
        CoinDispenser.name = "MainBranch Coin Dispenser";
        RoadWith = ((Core_ControlsSc)GameObject.Find("GameControls").GetComponent(typeof(Core_ControlsSc))).ZWidth;
        // The first pickup attempt comes after 40 seconds, then one every 20 seconds.
        InvokeRepeating("PlacePickUp",40,20);
    }

    float coinTimer;
    public virtual void Update()
    {
        // coinTimer starts at 0, so a batch is requested on the first frame. For example, with
        // CoinSpwnRate 8 at time 100, the next batch falls between 107 and 109.
        if((this.coinTimer < Time.time))
        {
            this.coinTimer = ((Time.time + this.CoinSpwnRate) + UnityEngine.Random.Range(-1f, 1f));
            this.RandomCoins();
            return;
        }
    }

    public virtual void PlacePickUp()
    {
        // A pickup is armed only outside the tutorial, during a session, while no pickup is shown,
        // and with a chance of 6 in 10 (Range(0, 10) gives 0–9, so 4–9 pass). PickUpPending is set
        // only when PrepereSpawn accepts the random type 0–4; ProcessTile places the pickup later.
        if((((!this.TC.TutorialActive && GameInfo.SessionInProgress) && !this.PickUpM.gameObject.active) && (UnityEngine.Random.Range(0, 10) > 3)))
        {
            if(this.PickUpM.PrepereSpawn(UnityEngine.Random.Range(0, 5)))
            {
                this.PickUpPending = true;
            }
            return;
        }
    }

    public virtual void RandomCoins()
    {
        if((!this.TC.TutorialActive && GameInfo.SessionInProgress))
        {
            // The integer Range excludes its upper bound, so each batch adds 25–44 coins on top of
            // any remainder.
            this.CoinsForPlasement += UnityEngine.Random.Range(25, 45);
            return;
        }
    }

    public virtual void ReturnAllCoins()
    {
        // Only active children are sent back, since inactive ones are already in a pool. An active
        // child without Core_CoinSc gives null, which ReturnCoin ignores.
        foreach(UnityEngine.Transform child in this.transform)
        {
            if(child.gameObject.active)
            {
                this.ReturnCoin(((Core_CoinSc)child.GetComponent(typeof(Core_CoinSc))));
            }
        }
        this.BP.ReturnAllBirds();
    }

    public virtual void ReturnCoin(Core_CoinSc TrgCoin)
    {
        // A null coin is ignored, so it is never added to the pool.
        if(TrgCoin != null)
        {
            CoinPool.Add(TrgCoin);
            TrgCoin.gameObject.SetActive(false);
        }
    }

    public virtual void ReturnShard(GameObject TrgShard)
    {
        this.ShardPool.Add(TrgShard);
        TrgShard.SetActive(false);
    }

    /// <summary>
    /// Reuses the oldest pooled coin, or instantiates a new one parented here so ReturnAllCoins can
    /// find it. The mesh (first child) and the rotation speed are set only when a coin is created.
    /// The level is chosen again on every fetch, which also moves the pattern cursors forward.
    /// </summary>
    public virtual Core_CoinSc FetchCoin()
    {
        Core_CoinSc coin = null;
        if((this.CoinPool.Count > 0))
        {
            coin = this.CoinPool[0];
            this.CoinPool.RemoveAt(0);
            coin.gameObject.SetActive(true);
            this.LastCoinSpawn = Time.time;
        }
        else
        {
            UnityEngine.Transform newCoin = ((UnityEngine.Transform)UnityEngine.Object.Instantiate(this.CoinPref));
            newCoin.parent = this.transform;
            newCoin.name = this.CoinPref.name;
            coin = (Core_CoinSc)newCoin.GetComponent(typeof(Core_CoinSc));
            coin.MyMesh = newCoin.GetChild(0);
            coin.RotSpeed = this.CoinDispence_RotSpeed;
        }
        coin.SetLevel(GetCoinLevel());
        return coin;
    }

    /// <summary>
    /// Uses the current level of boost data entry 4 to choose distance thresholds on the session
    /// Distance. Type 1 always gives level 1; types 2 and 3 take the next entry from
    /// c_PatternLevel1 or c_PatternLevel2. For example, diff 4 at distance 1500 gives type 2. A
    /// diff outside 0–5 leaves type 0, and the method returns 0.
    /// </summary>
    public virtual int GetCoinLevel()
    {
        int diff = ((this.BD.PickUpData[4]).CurrentLevel);
        int type = 0;
        int lvl = 0;
        switch(diff)
        {
        case 0:
            type = 1;
            break;
        case 1:
            if((this.SSC.Distance <= 2000))
            {
                type = 1;
                break;
            }
            type = 2;
            break;
        case 2:
            if((this.SSC.Distance <= 1500))
            {
                type = 1;
                break;
            }
            type = 2;
            break;
        case 3:
            if((this.SSC.Distance <= 1000))
            {
                type = 1;
                break;
            }
            type = 2;
            break;
        case 4:
            if((this.SSC.Distance > 2000))
            {
                type = 3;
                break;
            }
            if((this.SSC.Distance > 1000))
            {
                type = 2;
                break;
            }
            type = 1;
            break;
        case 5:
            if((this.SSC.Distance > 1500))
            {
                type = 3;
                break;
            }
            if((this.SSC.Distance > 1000))
            {
                type = 2;
                break;
            }
            type = 1;
            break;
        }
        if((type == 1))
        {
            lvl = 1;
            return lvl;
        }
        if((type == 2))
        {
            lvl = this.c_PatternLevel1[this.c_level_1Counter];
            this.c_level_1Counter++;
            if((this.c_level_1Counter == this.c_PatternLevel1.Length))
            {
                this.c_level_1Counter = 0;
            }
            return lvl;
        }
        if((type == 3))
        {
            lvl = this.c_PatternLevel2[this.c_level_2Counter];
            this.c_level_2Counter++;
            if((this.c_level_2Counter == this.c_PatternLevel2.Length))
            {
                this.c_level_2Counter = 0;
            }
            return lvl;
        }
        return lvl;
    }

    /// <summary>
    /// Same pooling as FetchCoin, without a level; a new shard is returned as Instantiate creates
    /// it.
    /// </summary>
    public virtual GameObject FetchShard()
    {
        GameObject sh = null;
        if((this.ShardPool.Count > 0))
        {
            sh = this.ShardPool[0];
            this.ShardPool.RemoveAt(0);
            sh.gameObject.SetActive(true);
            return sh;
        }
        var soulShardInstance = ((UnityEngine.Transform)UnityEngine.Object.Instantiate(this.ShardPref));
        soulShardInstance.parent = this.transform;
        soulShardInstance.name = this.ShardPref.name;
        sh = soulShardInstance.gameObject;
        return sh;
    }

    /// <summary>
    /// Returns true when one of the first three tasks of level PlayerLevel+1 is a SoulShard task
    /// with counter still below limmit. The first matching task wins, and tasks[2] is read only if
    /// neither earlier task matches.
    /// </summary>
    public virtual bool GetSoulShardsMod()
    {
        // LC is looked up again if it is missing (Unity's null check on a component).
        if(!this.LC)
        {
            this.LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        MainTask shardTask = null;
        if((this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[0].type == MainTask.Type.SoulShard))
        {
            shardTask = this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[0];
        }
        else
        {
            if((this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[1].type == MainTask.Type.SoulShard))
            {
                shardTask = this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[1];
            }
            else
            {
                if((this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[2].type == MainTask.Type.SoulShard))
                {
                    shardTask = this.LC.GetLevelData(this.LC.PlayerLevel + 1).LevelChallange.tasks[2];
                }
            }
        }
        if(((shardTask != null) && (shardTask.limmit > shardTask.counter)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fills one tile: first a pending pickup or a possible shard, then a pending bird, then coin
    /// rows. A CoinPlacement of 4 places no coins. Any other value becomes the lane offset coinsMod
    /// = CoinPlacement - 1, so 1 means centre, 0 means -1 and 2 means +1.
    /// </summary>
    public virtual void ProcessTile(Tile TrgTile, int CoinPlacement)
    {
        bool skipCoins = false;
        // A pending pickup takes priority over shards. It is placed at the tile's spawn point and
        // turned 90° from the spawn's yaw; PickUpOnly tiles then skip coins.
        if(((this.PickUpPending && !this.PickUpM.gameObject.active) && TrgTile.TileInfo.PickUp))
        {
            if(((TrgTile.TileInfo.PickUpMod == PickUpMod.PickUpOnly)))
            {
                skipCoins = true;
            }
            this.PickUpPending = false;
            this.PickUpM.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
            var angles = this.PickUpM.transform.eulerAngles;
            angles.y = TrgTile.TileInfo.PickUpSpawn.eulerAngles.y + 90;
            this.PickUpM.transform.eulerAngles = angles;
            this.PickUpM.gameObject.SetActive(true);
        }
        else
        {
            // A shard appears with a chance of 4 in 10 (6–9 of 0–9) while a shard task is open, at
            // SoulShardPos or else at the pickup spawn point.
            if(this.GetSoulShardsMod() && UnityEngine.Random.Range(0, 10) > 5)
            {
                if(TrgTile.TileInfo.SoulShard || TrgTile.TileInfo.PickUp)
                {
                    var shard = this.FetchShard();
                    if(TrgTile.TileInfo.SoulShard)
                    {
                        shard.transform.position = TrgTile.TileInfo.SoulShardPos.position;
                    }
                    else
                    {
                        shard.transform.position = TrgTile.TileInfo.PickUpSpawn.position;
                    }
                }
            }
        }
        if(this.BP.PendingBirds > 0 && TrgTile.TileInfo.BirdPos)
        {
            this.BP.FetchBird(TrgTile);
        }
        // Small remainders are normalised so no tiny rows appear: fewer than 4 coins are dropped,
        // and 4–9 become 10 (for example, 6 becomes 10).
        if((this.CoinsForPlasement < 4))
        {
            this.CoinsForPlasement = 0;
        }
        if((this.CoinsForPlasement >= 4 && this.CoinsForPlasement < 10))
        {
            this.CoinsForPlasement = 10;
        }
        if(!skipCoins)
        {
            if((CoinPlacement != 4))
            {
                if((this.CoinsForPlasement > 0))
                {
                    Vector3[] trg = null;
                    Core_CoinSc prevCoin = null;
                    // The coin to continue the spin wave from is chosen per branch, falling back
                    // to the main path's last coin.
                    if((TrgTile.TileInfo.Branch == 2 && this.LastCoinL))
                    {
                        prevCoin = this.LastCoinL;
                    }
                    else
                    {
                        if((TrgTile.TileInfo.Branch == 3 && this.LastCoinR))
                        {
                            prevCoin = this.LastCoinR;
                        }
                        else
                        {
                            if(this.LastCoin)
                            {
                                prevCoin = this.LastCoin;
                            }
                        }
                    }
                    int newCoinPos;
                    if(TrgTile.TileInfo.Branch == 2)
                    {
                        newCoinPos = CoinXPosL;
                    }
                    else
                    {
                        if(TrgTile.TileInfo.Branch == 3)
                        {
                            newCoinPos = CoinXPosR;
                        }
                        else
                        {
                            newCoinPos = CoinXPos;
                        }
                    }
                    var useSubRouteR = false;
                    int coinsMod;
                    // CurrentCoinRails is used when it has at least two points; otherwise
                    // CurrentRails is used.
                    if(TrgTile.TileInfo.CurrentCoinRails != null && TrgTile.TileInfo.CurrentCoinRails.Length > 1) useSubRouteR = true;
                    else useSubRouteR = false;
                    coinsMod = CoinPlacement - 1;
                    if(useSubRouteR) trg = TrgTile.TileInfo.CurrentCoinRails;
                    else trg = TrgTile.TileInfo.CurrentRails;

                    this.CoinDispenser.position = trg[0];
                    this.Path_Pos = 0;
                    var TrgRot = new Quaternion();
                    // Each pass moves the cursor one spacing forward. Only the first step is
                    // shortened by the carried LastMovment, because it is zeroed right after. The
                    // loop ends near the rail end or when no coins are pending.
                    while((((this.CoinDispenser.position - trg[(trg.Length - 1)]).magnitude > this.CoinDispence_Distanse) && this.CoinsForPlasement > 0))
                    {
                        TrgRot = new Quaternion();
                        this.CoinDispenser.position = Spline.MoveOnPath(trg, this.CoinDispenser.position, ref this.Path_Pos, ref TrgRot, ((this.CoinDispence_Distanse - this.LastMovment) / Time.deltaTime), 100, EasingType.Sine, true, true);
                        this.LastMovment = 0;
                        Core_CoinSc nextCoin = this.FetchCoin();
                        this.CoinsForPlasement--;
                        // Coins sit 0.15 above the rail point.
                        nextCoin.transform.position = (this.CoinDispenser.position + new Vector3(0, 0.15f, 0));
                        // Either the coin takes the spline's full rotation or only its yaw.
                        if(this.CoinDispence_CurveAffectRot)
                        {
                            nextCoin.transform.eulerAngles = TrgRot.eulerAngles;
                        }
                        else
                        {
                            var angles = nextCoin.transform.eulerAngles;
                            angles.y = TrgRot.eulerAngles.y;
                            nextCoin.transform.eulerAngles = angles;
                        }
                        // TransformPoint gives a point coinsMod*RoadWith to the coin's local left
                        // (at unit scale), and the next line mirrors the coin away from it; the
                        // coin ends up offset coinsMod*RoadWith to its local right. For example,
                        // coinsMod 1 with RoadWith 0.08 shifts the coin 0.08 right.
                        var sideOffset = nextCoin.transform.TransformPoint((-coinsMod * this.RoadWith), 0, 0);
                        nextCoin.transform.position = (nextCoin.transform.position + (nextCoin.transform.position - sideOffset));
                        nextCoin.MyLastPos = nextCoin.transform.position;
                        if(prevCoin)
                        {
                            var angles = nextCoin.MyMesh.localEulerAngles;
                            angles.y = prevCoin.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
                            nextCoin.MyMesh.localEulerAngles = angles;
                        }
                        prevCoin = nextCoin;
                    }
                    newCoinPos = coinsMod;
                    // Stores the unused distance at the rail end, so the next tile continues the
                    // spacing.
                    this.LastMovment = (this.CoinDispenser.position - trg[(trg.Length - 1)]).magnitude;
                    // Saves the chain end and lane for the branch this tile belongs to.
                    if(TrgTile.TileInfo.Branch == 2)
                    {
                        this.LastCoinL = prevCoin;
                    }
                    else
                    {
                        if(TrgTile.TileInfo.Branch == 3)
                        {
                            this.LastCoinR = prevCoin;
                        }
                        else
                        {
                            this.LastCoin = prevCoin;
                        }
                    }
                    if(TrgTile.TileInfo.Branch == 2)
                    {
                        this.CoinXPosL = newCoinPos;
                    }
                    else
                    {
                        if(TrgTile.TileInfo.Branch == 3)
                        {
                            this.CoinXPosR = newCoinPos;
                        }
                        else
                        {
                            this.CoinXPos = newCoinPos;
                        }
                    }
                    // Optional side rails get an extra row. When both exist, one is picked at
                    // random: left 4 in 10, right 6 in 10.
                    bool useBranchL = false;
                    bool useBranchR = false;
                    if(((TrgTile.TileInfo.CurrentRails_SubR != null) && TrgTile.TileInfo.CurrentRails_SubR.Length > 1)) useBranchR = true;
                    if(((TrgTile.TileInfo.CurrentRails_SubL != null) && TrgTile.TileInfo.CurrentRails_SubL.Length > 1)) useBranchL = true;
                    if(useBranchR)
                    {
                        if(useBranchL)
                        {
                            if((UnityEngine.Random.Range(0, 10) > 5)) useBranchR = false;
                            else useBranchL = false;
                        }
                    }
                    if(useBranchL)
                    {
                        // Each branch row gets 5 bonus coins. A LastMovment of -0.15 lengthens the
                        // first step by 0.15, and the lane comes from the stored CoinXPosL rather
                        // than coinsMod.
                        this.CoinsForPlasement += 5;
                        this.LastMovment = -0.15f;
                        var TrgCoinsL = TrgTile.TileInfo.CurrentRails_SubL;
                        if(this.CoinsForPlasement > 0)
                        {
                            this.CoinDispenser.position = TrgCoinsL[0];
                            this.Path_Pos = 0;
                            while((((this.CoinDispenser.position - TrgCoinsL[(TrgCoinsL.Length - 1)]).magnitude > this.CoinDispence_Distanse) && this.CoinsForPlasement > 0))
                            {
                                this.CoinDispenser.position = Spline.MoveOnPath(TrgCoinsL, this.CoinDispenser.position, ref this.Path_Pos, ref TrgRot, ((this.CoinDispence_Distanse - this.LastMovment) / Time.deltaTime), 100, EasingType.Sine, true, true);
                                this.LastMovment = 0;
                                var nextCoin2 = this.FetchCoin();
                                this.CoinsForPlasement--;
                                nextCoin2.transform.position = (this.CoinDispenser.position + new Vector3(0, 0.15f, 0));
                                if(this.CoinDispence_CurveAffectRot)
                                {
                                    nextCoin2.transform.eulerAngles = TrgRot.eulerAngles;
                                }
                                else
                                {
                                    var angles = nextCoin2.transform.eulerAngles;
                                    angles.y = TrgRot.eulerAngles.y;
                                    nextCoin2.transform.eulerAngles = angles;
                                }
                                var sideOffset2 = nextCoin2.transform.TransformPoint((-CoinXPosL * this.RoadWith), 0, 0);
                                nextCoin2.transform.position = (nextCoin2.transform.position + (nextCoin2.transform.position - sideOffset2));
                                if(this.LastCoinL)
                                {
                                    var angles = nextCoin2.MyMesh.localEulerAngles;
                                    angles.y = this.LastCoinL.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
                                    nextCoin2.MyMesh.localEulerAngles = angles;
                                }
                                this.LastCoinL = nextCoin2;
                            }
                            this.LastMovment = (this.CoinDispenser.position - TrgCoinsL[(TrgCoinsL.Length - 1)]).magnitude;
                        }
                    }
                    if(useBranchR)
                    {
                        // Mirrors the left-branch walk on CurrentRails_SubR, using CoinXPosR and
                        // chaining spin from LastCoinR.
                        this.CoinsForPlasement += 5;
                        this.LastMovment = -0.15f;
                        var TrgCoins = TrgTile.TileInfo.CurrentRails_SubR;
                        if(this.CoinsForPlasement > 0)
                        {
                            this.CoinDispenser.position = TrgCoins[0];
                            this.Path_Pos = 0;
                            while((((this.CoinDispenser.position - TrgCoins[(TrgCoins.Length - 1)]).magnitude > this.CoinDispence_Distanse) && this.CoinsForPlasement > 0))
                            {
                                this.CoinDispenser.position = Spline.MoveOnPath(TrgCoins, this.CoinDispenser.position, ref this.Path_Pos, ref TrgRot, ((this.CoinDispence_Distanse - this.LastMovment) / Time.deltaTime), 100, EasingType.Sine, true, true);
                                this.LastMovment = 0;
                                var nextCoin3 = this.FetchCoin();
                                this.CoinsForPlasement--;
                                nextCoin3.transform.position = (this.CoinDispenser.position + new Vector3(0, 0.15f, 0));
                                if(this.CoinDispence_CurveAffectRot)
                                {
                                    nextCoin3.transform.eulerAngles = TrgRot.eulerAngles;
                                }
                                else
                                {
                                    var angles = nextCoin3.transform.eulerAngles;
                                    angles.y = TrgRot.eulerAngles.y;
                                    nextCoin3.transform.eulerAngles = angles;
                                }
                                var sideOffset3 = nextCoin3.transform.TransformPoint((-CoinXPosR * this.RoadWith), 0, 0);
                                nextCoin3.transform.position = (nextCoin3.transform.position + (nextCoin3.transform.position - sideOffset3));
                                if(this.LastCoinR)
                                {
                                    var angles = nextCoin3.MyMesh.localEulerAngles;
                                    angles.y = this.LastCoinR.MyMesh.localEulerAngles.y + this.CoinDispence_SpinDifference;
                                    nextCoin3.MyMesh.localEulerAngles = angles;
                                }
                                this.LastCoinR = nextCoin3;
                            }
                            this.LastMovment = (this.CoinDispenser.position - TrgCoins[(TrgCoins.Length - 1)]).magnitude;
                        }
                    }
                    // With nothing pending, the carry is cleared, so the next batch starts at its
                    // rail's first point.
                    if((this.CoinsForPlasement == 0))
                    {
                        this.LastMovment = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A Dir of 1 selects the left branch and any other value the right. That branch's last coin
    /// (if there is one) and its lane are copied into the main-path state, so later main rows
    /// continue from it.
    /// </summary>
    public virtual void SelectSpin(int Dir)
    {
        if(((Dir == 1) && this.LastCoinL))
        {
            this.LastCoin = this.LastCoinL;
        }
        else
        {
            if((Dir != 1) && this.LastCoinR)
            {
                this.LastCoin = this.LastCoinR;
            }
        }
        if((Dir == 1))
        {
            this.CoinXPos = this.CoinXPosL;
        }
        else
        {
            this.CoinXPos = this.CoinXPosR;
        }
    }

    public virtual void Main()
    {
    }

}
