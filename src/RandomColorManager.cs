/*
 * Keeps named color sets and a static list of RandomColor objects. Setting activate recolors every
 * live child on the next Update, then clears the flag. Lookups return a color from the first set
 * whose name matches, or Color.clear when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomColorManager : Singleton<RandomColorManager>{

	public bool activate = false;
	public static List<RandomColor> children = new List<RandomColor>();
	public List<ColorSet> sets = new List<ColorSet>();

	public void Subscribe(ColorSet set) {
		if(!this.sets.Contains(set)) {
			this.sets.Add(set);
		}
		for(int i = 0; i < sets.Count; i++) {
			// Destroyed Unity objects compare equal to null, so they are pruned; the i-- keeps the
			// next item from being skipped after RemoveAt.
			if(this.sets[i] == null) {
				this.sets.RemoveAt(i);
				i--;
			}
		}
	}

	public Color GetRandomColor(string setName) {
		for(int i = 0; i < this.sets.Count; i++) {
			if(this.sets[i] == null) {
				this.sets.RemoveAt(i);
				i--;
			}
		}
		for(int i = 0; i < this.sets.Count; i++) {
			if(this.sets[i].setName == setName) {
				return this.sets[i].GetRandomColor();
			}
		}
		return Color.clear;
	}

	// Update is called once per frame
	void Update () {
		if(activate) {
			activate = false;
			for(int i = 0; i < children.Count; i++) {
				if(children[i] != null) {
					children[i].RandomizeColor();
				} else {
					children.RemoveAt(i);
					i--;
				}
			}
		}
	}
}
