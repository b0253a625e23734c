using System.Collections.Generic;
using UnityEngine;

// Birds perched on tiles (TileInfo.BirdPos) that fly up as the runner comes near.
public class BirdPoolSc : MonoBehaviour
{
    public Transform BirdPref;
    public float BirdRate = 15f;
    public float FlyDistance = 0.6f;
    public float FlySpeed = 1.5f;
    public int PendingBirds;
    List<Transform> Pool = new List<Transform>();
    List<Transform> Perched = new List<Transform>();
    List<Transform> Flying = new List<Transform>();
    float Timer;

    public void FetchBird(Tile tile)
    {
        Transform b;
        if (Pool.Count > 0) { b = Pool[0]; Pool.RemoveAt(0); b.gameObject.SetActive(true); }
        else { b = (Transform)Instantiate(BirdPref); b.parent = transform; }
        b.position = tile.TileInfo.BirdPos.position;
        Perched.Add(b);
        PendingBirds--;
    }

    public void ReturnAllBirds()
    {
        foreach (Transform b in Perched) Return(b);
        foreach (Transform b in Flying) Return(b);
        Perched.Clear();
        Flying.Clear();
    }

    void Return(Transform b)
    {
        b.gameObject.SetActive(false);
        Pool.Add(b);
    }

    void Update()
    {
        if (!GameInfo.SessionInProgress) return;
        Timer += Time.deltaTime;
        if (Timer > BirdRate) { Timer = 0; PendingBirds = 1; }
        Vector3 p = GameInfo.PlayerT.position;
        for (int i = Perched.Count - 1; i >= 0; i--)
            if ((Perched[i].position - p).magnitude < FlyDistance) { Flying.Add(Perched[i]); Perched.RemoveAt(i); }
        for (int i = Flying.Count - 1; i >= 0; i--)
        {
            Flying[i].position = Flying[i].position + new Vector3(0, FlySpeed * Time.deltaTime, 0);
            if ((Flying[i].position - p).magnitude > FlyDistance * 5) { Return(Flying[i]); Flying.RemoveAt(i); }
        }
    }
}
