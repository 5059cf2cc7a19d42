/*
 * Base for every card type: static events carry a prize amount and an icon name to all listeners,
 * and subclasses raise them through these null-checked helpers once scratching ends.
 */
using UnityEngine;

public class PrizeManager : MonoBehaviour {
	public delegate void PrizeAction(int mul);
	public static event PrizeAction PrizeMessage;
	public delegate void PrizeIcon(string name);
	public static event PrizeIcon PrizeIconNotifier;

	protected void OnPrizeMessage(int amount){
		if (PrizeManager.PrizeMessage != null) {
			PrizeManager.PrizeMessage(amount);
		}
	}
	protected void OnPrizeIconNotifier(string name){
		if (PrizeManager.PrizeIconNotifier != null) {
			PrizeManager.PrizeIconNotifier(name);
		}
	}
}
