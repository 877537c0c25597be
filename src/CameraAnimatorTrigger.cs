/*
 * Gives parameterless entry points that drive scene effects while camera animations run. They play
 * mouth, teeth and heart clips, toggle candle and particle objects, show or hide viewer parts
 * through MainActivity's managerVisor, and play sounds through AnatomySoundManagerActivity. The
 * end of a clip is passed on to whatever callback is stored in OnEndClip. Start caches four
 * children of the nervous particle object, so every method that uses those children needs Start to
 * have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraAnimatorTrigger : MonoBehaviour 
{
    /// <summary>
    /// Callback with no arguments and no result, raised when a camera clip ends.
    /// </summary>
    public delegate void OnEndClipCamera();
    /// <summary>
    /// Stays null until assigned, and TriggerEndClipCamera skips the call while it is null. Because
    /// this is a public delegate field, assigning it with = replaces any earlier callback.
    /// </summary>
    public OnEndClipCamera OnEndClip = null;

    public Animation AnimationMouth;
    public Animation AnimationTeeth;
    public Animation AnimationHeart;
	public GameObject candle_animation;
	public GameObject particle_nervous_animation;
	/// <summary>
	/// The four nervous-particle children below are not set in the inspector; Start fills them from
	/// particle_nervous_animation by child index.
	/// </summary>
	private GameObject p_action_animation;
	private GameObject p_avise_animation;
	private GameObject p_reaction_animation;
	private GameObject p_estimule_animation;
	public GameObject particleBacterias;
	public GameObject particlesBlood;
	public GameObject particlesOxigen;
	private GameObject heartObj;
    
	void Start ()
	{
		// Child order matters: index 0 is action, 1 is avise, 2 is estimule and 3 is reaction.
		// Reordering the children swaps which effect each method toggles, and fewer than four
		// children makes GetChild throw.
		p_action_animation = particle_nervous_animation.transform.GetChild(0).gameObject;
		p_avise_animation = particle_nervous_animation.transform.GetChild(1).gameObject;
		p_estimule_animation = particle_nervous_animation.transform.GetChild(2).gameObject;
		p_reaction_animation = particle_nervous_animation.transform.GetChild(3).gameObject;

	}

	void Update ()
	{
	}

    public void TriggerEndClipCamera()
    {
        // With no callback assigned, the trigger does nothing instead of throwing.
        if (OnEndClip != null)
            OnEndClip();
    }

	/// <summary>
	/// Lower-case name that only forwards to TriggerEndClipCamera.
	/// </summary>
	public void onEndClip(){
		TriggerEndClipCamera ();
	}

    public void OnShowRespiratory()
    {
		// The group is activated before SwitchLungs(false) runs. OnHideRespiratory uses the mirror
		// order and calls SwitchLungs(true) before deactivating the group.
		MainActivity.getInstance().managerVisor.respiratory_system_group.SetActive (true);

		MainActivity.getInstance().managerVisor.SwitchLungs(false);
    }

    public void OnHideRespiratory()
    {
		MainActivity.getInstance().managerVisor.SwitchLungs(true);
		MainActivity.getInstance().managerVisor.respiratory_system_group.SetActive(false);
    }

	//SISTEMA DIGESTIVO//
    public void onOpenMouth()
    {
        // Mouth and teeth clips change together so the two models stay matched; onCloseMouth sets
        // them back to mouth_closed and idle.
        AnimationMouth.clip = AnimationMouth.GetClip("mouth_movement");
        AnimationMouth.Play();
        AnimationTeeth.clip = AnimationTeeth.GetClip("open");
        AnimationTeeth.Play();
    }

    public void onEpiglotisMove()
    {
        // Only the mouth clip changes here, and the teeth keep whatever clip they were playing.
        AnimationMouth.clip = AnimationMouth.GetClip("epiglotis_movement");
        AnimationMouth.Play();
    }

    public void onCloseMouth()
    {
        AnimationMouth.clip = AnimationMouth.GetClip("mouth_closed");
        AnimationMouth.Play();
        AnimationTeeth.clip = AnimationTeeth.GetClip("idle");
        AnimationTeeth.Play();
    }

    //CIRCULATORIO//
    public void onHeartMove()
    {
        AnimationHeart.clip = AnimationHeart.GetClip("heart_beat");
        AnimationHeart.Play();
    }

	//NEUROLOGIA//
	public void onHeartStop(){
		// Stops whatever the heart Animation is playing, including the heart_beat clip started by
		// onHeartMove.
		AnimationHeart.Stop();
	}

	//EXCRETOR//
	public void onShowCandle()
	{
		candle_animation.SetActive (true);
	}

	public void onHideCandle()
	{
		candle_animation.SetActive (false);
	}

	public void onShowNervousParticle()
	{
		// Activating the parent does not reactivate a child that was turned off earlier. The
		// avise, reaction and estimule methods switch the children separately.
		particle_nervous_animation.SetActive (true);
	}

	public void onShowAviseParticle()
	{
		// Avise and action are always shown and hidden as a pair.
		p_avise_animation.SetActive (true);
		p_action_animation.SetActive (true);
	}

	public void onHideAviseParticle()
	{
		p_avise_animation.SetActive (false);
		p_action_animation.SetActive (false);
	}

	public void onShowReactionParticle()
	{
		p_reaction_animation.SetActive (true);
	}

	public void onHideReactionParticle()
	{
		p_reaction_animation.SetActive (false);
	}

	public void onShowEstimuleParticle()
	{
		p_estimule_animation.SetActive (true);
	}

	public void onHideEstimuleParticle()
	{
		p_estimule_animation.SetActive (false);
	}

	public void onHideNervousParticle()
	{
		// Every child is turned off before the parent, so a later onShowNervousParticle brings
		// back the parent with no child visible.
		p_action_animation.SetActive (false);
		p_avise_animation.SetActive (false);
		p_reaction_animation.SetActive (false);
		p_estimule_animation.SetActive (false);
		particle_nervous_animation.SetActive (false);
	}

	//PARTICULAS//
	public void onShowBacteries(){
		// Each show method leaves only its own particle object active out of the three. Every hide
		// method turns off all three, so any hide clears whichever one is showing.
		particleBacterias.SetActive(true);
		particlesBlood.SetActive(false);
		particlesOxigen.SetActive(false);
	}

	public void onHideBacteries(){
		particleBacterias.SetActive(false);
		particlesBlood.SetActive(false);
		particlesOxigen.SetActive(false);
	}

	public void onShowBlood(){
		particleBacterias.SetActive(false);
		particlesBlood.SetActive(true);
		particlesOxigen.SetActive(false);
	}

	public void onHideBlood(){
		particleBacterias.SetActive(false);
		particlesBlood.SetActive(false);
		particlesOxigen.SetActive(false);
	}

	public void onShowOxigen(){
		particleBacterias.SetActive(false);
		particlesBlood.SetActive(false);
		particlesOxigen.SetActive(true);
	}

	public void onHideOxigen(){
		particleBacterias.SetActive(false);
		particlesBlood.SetActive(false);
		particlesOxigen.SetActive(false);
	}

	public void onShowPleura(){
		MainActivity.getInstance().managerVisor.showPleura(true);
	}

	public void onHidePleura(){
		MainActivity.getInstance().managerVisor.showPleura(false);
	}

	public void onShowKidenyExcretory(){
		MainActivity.getInstance().managerVisor.showKidneyExcretory(true);
	}

	public void onHideKidenyExcretory(){
		MainActivity.getInstance().managerVisor.showKidneyExcretory(false);
	}

	//AUDIOS//
	public void onHurtPlaySound()
	{
		AnatomySoundManagerActivity.instance.PlaySound(AnatomySoundManagerActivity.hurt_sound, 0f, false, 1f);
	}

	public void onRespirationPlaySound()
	{
		AnatomySoundManagerActivity.instance.PlaySound(AnatomySoundManagerActivity.respiration_sound, 0f, false, 1f);
	}

	public void onHeartBeatPlaySound()
	{
		// Unlike the hurt and respiration sounds, this call passes true as the third argument.
		AnatomySoundManagerActivity.instance.PlaySound(AnatomySoundManagerActivity.heartBeat_sound, 0f, true, 1f);
	}

	public void onHeartBeatStopSound()
	{
		// StopAllSounds stops every sound the manager is playing, not just the heart beat.
		AnatomySoundManagerActivity.instance.StopAllSounds();
	}

   
}
