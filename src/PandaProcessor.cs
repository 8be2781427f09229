/*
 * Each frame, every panda facing a bamboo bundle surface eats it. It switches to Eating, shows a
 * random nom text every 0.3 seconds and drains the bundle's NomTimeRemaining by frame time. When
 * that runs out, the panda goes back to Searching and the bundle is replaced by panda poo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PandaProcessor : MonoBehaviour {

	static readonly string[] nomMessages = new string[]{"NOM", "nom", "Nom", "nom!", "NOM!!", "..nom"};
	static readonly Color NomColor = new Color(0.5f, 0.85f, 0.7f);

	void Update() {
		IEnumerable pandas = FindObjectsOfType<Panda>();
		foreach(Panda p in pandas) {
			LogicalPosition inFront = LogicalPosition.NextLogicalPosition(p.GetComponent<WorldBlock>().logicalPosition, p.GetComponent<Rotatable>().currentFacing);
			WorldBlock wb = WorldState.GetInstance().SurfaceAt(inFront);

			if(wb != null && wb.blockType == WorldBlockType.BAMBOO_BUNDLE) {
				BambooBundle pile = wb.GetComponent<BambooBundle>();

				if(p.currentState != Panda.PandaState.Eating) {
					p.currentState = Panda.PandaState.Eating;
				}

				p.timeToNextNom -= Time.deltaTime;
				// timeToNextNom starts at 0, so the first nom text appears on the first eating
				// frame.
				if(p.timeToNextNom < Mathf.Epsilon) {
					p.timeToNextNom = 0.3f;
					string msg = nomMessages[Random.Range(0, nomMessages.Length)];
					FloatingText ft = p.gameObject.FloatText(msg);
					ft.TextColor = NomColor;
					ft.FadeTime = 1;
					ft.TextSize = 22;
					ft.Drift = Vector3.zero;
					ft.transform.position += new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1f, 2f), 0);
				}

				// Each panda facing the same bundle drains it, so two pandas finish it twice as
				// fast.
				pile.NomTimeRemaining -= Time.deltaTime;
				if(pile.NomTimeRemaining < 0) {
					p.currentState = Panda.PandaState.Searching;
					WorldState.GetInstance().DestroySurfaceAt(inFront);
					WorldState.GetInstance().PlaceSurfaceBlock(inFront, WorldBlockType.PANDAPOO);
				}

			}
		}
	}

}
