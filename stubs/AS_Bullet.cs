// Stand-ins for the bullet kit the hit scripts sit on. The bullets' flight is not rebuilt: the
// host reports a hit, as the engine's physics would.
using UnityEngine;

public class AS_Bullet : MonoBehaviour {
    public int Damage;
    public float HitForce;
}

public class AS_Bullet_RL : MonoBehaviour {
    public float HitForce;
}

/// Base of the parts a bullet can hit.
public class AS_BulletHiter : MonoBehaviour {
    public GameObject RootObject;
    public AudioClip[] Sounds = new AudioClip[0];

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) {
    }

    public virtual void OnHit(Vector3 position, string tag, float damage, AS_Bullet_RL bullet) {
    }

    /// Plays one of the hit sounds at that point, when there are any.
    public void AddAudio(Vector3 position) {
        if (Sounds.Length > 0) {
            AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], position);
        }
    }
}

public class AS_ActionCamera : MonoBehaviour {
    public GameObject ObjectLookAtRoot;
    public GameObject ObjectLookAt;
}

public class AS_RagdollReplace : MonoBehaviour {
    public Transform LootAtObject;
}
