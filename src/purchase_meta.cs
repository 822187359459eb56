/*
 * Holds an item count and a price, and on Start shows the price in text_label when one is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class purchase_meta : MonoBehaviour {

	public Text text_label;
	public int number_of_items;
	public int price;

    void Start() {
        if (text_label != null) {
            text_label.text = price.ToString();
        }

    }
}
