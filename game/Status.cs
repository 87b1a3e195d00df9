/*
 * Tracks an object's hit points. Each ApplyDamage either starts a hit-reaction coroutine or, once
 * hp reaches zero, credits Global counters by hit tag and runs Dead. Hited plays an optional
 * hitedAnimations2 clip, then the hitedAnimations clip at the same index. It then schedules
 * PlayBeforeHitAnimation to restore the clip that was playing before the hit. isHited blocks
 * overlapping reactions until that restore runs. velositydamage keeps the last hit's push, which
 * CopyTransformsRecurse can apply to the ragdoll.
 */
using UnityEngine;
using System.Collections;

public class Status:MonoBehaviour {
    public int hp=100;
    public GameObject deadPartical;
    public Transform explosionPosition;
    public AnimationClip[] deadAnimations;
    public AnimationClip[] hitedAnimations;

    public AnimationClip[] hitedAnimations2;

    public string idleAnimationName="idle";

    [HideInInspector]
    public bool isHited=false;

    public AudioClip[] deadSound;

    //vilocity apply damage
    private Vector3 velositydamage;
    private AS_ActionCamera actioncam;
    private AS_RagdollReplace ragdollReplace;
    //animation before hit
    private string animationNameBeforeHit;

    public string playerTag="Player";


    public void ApplyDamage(int damage,Vector3 velosity, string objTag) {
        // Dead objects ignore further hits, so rewards and totalKill are counted only once per
        // object.
        if(hp<=0)return;

        hp-=damage;

        velositydamage=velosity;

        // With hp 30 and damage 45, hp becomes -15 and this branch runs; the tag of the collider
        // hit picks the reward.
        if(hp<=0) {
            if(objTag=="hit_head") {
                Global.score+=20;
                Global.headShots++;

                Global.gold+=10;
            }
            else if(objTag=="hit_body") {
                Global.score+=10;

                Global.gold+=3;
            }
            else if(objTag=="prisoner") {
                Global.isGameOver=true;
            }
            else if(objTag!="Heli") {
                Global.score+=5;
                Global.gold+=2;
            }

            Global.totalKill++;

            //dead
            Dead(Random.Range(0,deadAnimations.Length));
        }
        else {
            //hited
            if(hitedAnimations.Length>0) {
                // Hited reuses this index for hitedAnimations2, so when that array is not empty it
                // needs at least as many clips as hitedAnimations.
                StartCoroutine(Hited(Random.Range(0,hitedAnimations.Length)));
            }

        }
    }



    /// <summary>
    /// With an empty deadAnimations, Random.Range(0,0) returns 0 and the animation block is
    /// skipped.
    /// </summary>
    public void Dead(int index) {
        //animation
        if(deadAnimations.Length>0) {
            // Stopping all clips first leaves the death clip as the only one playing.
            gameObject.animation.Stop();
            gameObject.animation[deadAnimations[index].name].layer=13;
            gameObject.animation[deadAnimations[index].name].speed=0.7f;
            gameObject.animation.Play(deadAnimations[index].name);
        }
        //effect
        if(deadPartical!=null) {
            // explosionPosition must be set whenever deadPartical is.
            GameObject obj=(GameObject)Instantiate(deadPartical,explosionPosition.position,Quaternion.identity);
            Destroy(obj,3);
        }
        //destroy
        Destroy(gameObject,6);

        rigidbody.freezeRotation=false;
        // The integer range gives 0, 1 or 2, so only about one death in three plays a sound, heard
        // at the object tagged playerTag.
        switch(Random.Range(0,3)) {
            case 0:
                if(deadSound.Length>0)AudioSource.PlayClipAtPoint(deadSound[Random.Range(0,deadSound.Length)],GameObject.FindGameObjectWithTag(playerTag).transform.position);
                break;
        }


    }

    public IEnumerator Hited(int index) {
        // A hit during a running reaction is ignored.
        if(isHited)yield break;
        isHited=true;

        //save animation
        if(!IsHitedAnimationPlaying()) {
            // Skipping this while a hit clip plays keeps a hit clip from being saved as the one to
            // restore.
            animationNameBeforeHit=CurrentAnimationName();
        }

        //animation
        if(hitedAnimations.Length>0) {

            if(hitedAnimations2.Length>0) {
                gameObject.animation.Stop();
                gameObject.animation[hitedAnimations2[index].name].layer=13;
                gameObject.animation[hitedAnimations2[index].name].speed=0.7f;
                gameObject.animation.Play(hitedAnimations2[index].name);

                yield return new WaitForSeconds(1.1f);
            }


            // hp can reach zero during the 1.1 second wait, and a dead object must keep its death
            // clip.
            if(hp>0) {
                gameObject.animation.Stop();
                gameObject.animation[hitedAnimations[index].name].layer=13;
                gameObject.animation[hitedAnimations[index].name].speed=0.7f;
                gameObject.animation.Play(hitedAnimations[index].name);
            }
        }

        //play before animation
        CancelInvoke("PlayBeforeHitAnimation");
        Invoke("PlayBeforeHitAnimation",1.5f);
    }

    //animation name
    private string CurrentAnimationName() {
        // Returns the first playing state, or idleAnimationName when nothing plays.
        foreach(AnimationState state in animation) {
            if(animation.IsPlaying(state.name)) {
                return state.name;
            }
        }
        return idleAnimationName;
    }

    /// play before animation
    public void PlayBeforeHitAnimation() {
        // isHited is cleared even for a dead object.
        isHited=false;

        if(hp<=0)return;
        gameObject.animation.Stop();
        gameObject.animation.Play(animationNameBeforeHit);
    }

    /// is playing hit animation
    public bool IsHitedAnimationPlaying() {
        if(hitedAnimations.Length>0) {
            foreach(AnimationClip clip in hitedAnimations) {
                if(animation.IsPlaying(clip.name)) {
                    return true;
                }

            }
        }

        return false;
    }

    //recursive copy
    public void CopyTransformsRecurse(Transform src,GameObject dst,bool root=true) {
        dst.transform.position=src.position;
        dst.transform.rotation=src.rotation;

        // The ragdoll gets its impulse once, at the top of the copy.
        if(root&&actioncam&&(actioncam.ObjectLookAtRoot==gameObject)&&ragdollReplace!=null) {
            actioncam.ObjectLookAt=ragdollReplace.LootAtObject.gameObject;

            if(ragdollReplace.GetComponent<Rigidbody>()) {
                ragdollReplace.GetComponent<Rigidbody>().AddForce(velositydamage,ForceMode.Impulse);
            }

        }

        foreach(Transform child in dst.transform) {
            Transform curSrc=src.Find(child.name);
            if(curSrc) {
                CopyTransformsRecurse(curSrc,child.gameObject,false);
            }
        }
    }
}
