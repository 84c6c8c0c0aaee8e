/*
 * Works as a static event hub. Each method raises its matching event only when it has subscribers,
 * so raising with none does not throw a NullReferenceException. Handlers run at once, in the order
 * they subscribed. Driller and LevelSettings listen, and any code can raise an event without a
 * reference to them.
 */
using UnityEngine;

public class EventDelegateManager : MonoBehaviour {
	public delegate void delegateNutMissed();
	public static event delegateNutMissed onNutMissed;
	
	public delegate void delegateNutCollected();
	public static event delegateNutCollected onNutCollected;
	
	public delegate void delegatePlayAudio(clsAudio audio);
	public static event delegatePlayAudio onPlayAudio;
	
	public delegate void delegateNutesCloser();
	public static event delegateNutesCloser onNutsCloser;
	
	
	public delegate void delegateGoldNutCollected();
	public static event delegateGoldNutCollected onGoldNutsCollected;
	
	public delegate void delegateGameOver();
	public static event delegateGameOver onGameOver;
	
	public static void NutMissed(){
		if (onNutMissed!=null)
			onNutMissed();
	}
	
	public static void NutCollected(){
		if (onNutCollected!=null)
			onNutCollected();

	}
	
	
	public static void PlaySound(clsAudio audio){
		if (onPlayAudio!=null)
			onPlayAudio(audio);
	}

	public static void NutsCloser(){
		if(onNutsCloser!=null)
			onNutsCloser();
	}
	
	public static void GoldNutsCollected(){
		if(onGoldNutsCollected!=null)
			onGoldNutsCollected();
	}
	
	public static void GameOver(){
		if(onGameOver!=null)
			onGameOver();
	}
}
