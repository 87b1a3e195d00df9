/*
 * Routes a bullet hit on this body part to the Status component on RootObject. The damage is
 * scaled by damageRation and pushed along the bullet's forward direction times HitForce. It then
 * plays hit audio and runs the base handling. The two overloads cover AS_Bullet and AS_Bullet_RL
 * hits.
 */
using UnityEngine;

/// hit other
public class Hit_Body:AS_BulletHiter {
    //damage power
    public float damageRation=1;

    public override void OnHit(RaycastHit hit, AS_Bullet bullet) {
        //sent damage with direction
        if(RootObject.GetComponent<Status>()) {
            // The int cast truncates, so Damage 25 with damageRation 1.5 deals 37; the collider
            // tag decides the kill reward in Status.
            RootObject.GetComponent<Status>().ApplyDamage((int)(bullet.Damage*damageRation),bullet.transform.forward*bullet.HitForce, hit.collider.tag);
        }

        AddAudio(hit.point);

        base.OnHit(hit,bullet);
    }

    public override void OnHit(Vector3 position,string tag, float damage, AS_Bullet_RL bullet) {
        //sent damage with direction
        if(RootObject.GetComponent<Status>()) {
            RootObject.GetComponent<Status>().ApplyDamage((int)(damage*damageRation),bullet.transform.forward*bullet.HitForce, tag);
        }

        AddAudio(position);

        base.OnHit(position,tag,damage,bullet);
    }
}
