/*
 * Plays the game's music and sound effects through a few AudioSources, picking clips by an integer
 * code in playSound and stopSound. The music and sound switches come from the SaveSystem found in
 * Awake, which has to exist before Start plays the music. pausar records which hero sources were
 * playing, so that despausar restarts only those. The coroutines fade the music volume in or out
 * at a fixed rate per second before they swap, pause or stop its clip.
 */
using System.Collections;
using UnityEngine;

public class ControladorSons : MonoBehaviour {

	private SaveSystem saveSystem;
	
	//SONS DO MUNDO
	public  AudioClip destruirParede;
	public  AudioClip moedaCaindo;
	public  AudioClip destruirParedeDourada;
	public  AudioClip destruirParedeCheckpoint;
	
	//SONS DOS ITENS
	public AudioClip usarPhoenix;
	public AudioClip phoenix;
	public AudioClip usarImpu;
	public AudioClip usandoImpu;
	public AudioClip usarGaruda;
	public AudioClip usandoGaruda;
	public AudioClip usarDoubleCoin;
	
	//SONS HEROI
	public  AudioClip soco;
	public  AudioClip chute;
	public  AudioClip pular;
	public  AudioClip rolar;
	
	public  AudioClip paredeSurgindo;
	
	public  AudioClip abrirSidemenu;
	public  AudioClip fecharSidemenu;
	public  AudioClip ativarBotao;
	public  AudioClip desativarBotao;
	
	public  AudioClip passos;

    public AudioClip musicaTomoe;
    public AudioClip lojaSlide;
    public AudioClip confirma;

    public AudioClip dead;
    public AudioClip fall;
    public AudioClip hole;
    public AudioClip quebrandoFinal;
    public AudioClip speed;
    public AudioClip musicaMenu;
	
	//FONTES DE AUDIO	
	public AudioSource audioMusica;
	public AudioSource audioHero;
	public AudioSource audiHeroLoop;
	public AudioSource audiHeroLoop2;
	
	public AudioSource droneAudio;
	public AudioSource[] audioBuracos;
	/// <summary>
	/// pausar writes these and despausar reads them; they keep their values until the next pausar.
	/// </summary>
	private bool heroTocava, heroLoopTocava;

    public AudioClip disparaFoguete;
    public AudioClip swordSwing;
    public AudioClip droneMove;
	public AudioClip droneExp;
	public AudioClip droneHeat;
	public AudioClip expMissil;
	public AudioClip fogoDrone;
	public AudioClip carregaEspada;
	
	
	//API
	public virtual void Awake () {
		saveSystem = GameObject.Find("SaveController").GetComponent("SaveSystem") as SaveSystem;
	}

	public virtual void Start()
	{
		if(saveSystem.musicOn)
			audioMusica.Play();
	}
	
	public virtual void pausar() {
		// The playing states are read before the Pause calls below, because a paused source no
		// longer reports itself as playing.
		heroTocava = audioHero.isPlaying;
		heroLoopTocava = audiHeroLoop.isPlaying;
		audioMusica.Pause();
		audioHero.Pause();
		audiHeroLoop.Pause();
		
		for(int i = 0; i < audioBuracos.Length; i++) {
			audioBuracos[i].Pause();
		}
	}
	
	/// <summary>
	/// Sets the music to full volume, then lowers it by 5 a second each frame, so the fade lasts
	/// about 0.2 s. It then pauses the track, which keeps its position.
	/// </summary>
	public virtual IEnumerator pararMusica() {
		audioMusica.volume = 1;
		while(audioMusica.volume > 0) {
			audioMusica.volume = audioMusica.volume - (Time.deltaTime*5);
			yield return null;
		}
		
		audioMusica.Pause();
	}
	
	/// <summary>
	/// Same fade as pararMusica, but Stop ends the track, so the next Play starts it from the
	/// beginning.
	/// </summary>
	public virtual IEnumerator stopMusica() {
		audioMusica.volume = 1;
		while(audioMusica.volume > 0) {
			audioMusica.volume = audioMusica.volume - (Time.deltaTime*5);
			yield return null;
		}
		
		audioMusica.Stop();
	}
	
	public virtual IEnumerator voltarMusica() {
		if(saveSystem.musicOn) {
			audioMusica.volume = 0;
			// The track resumes at volume 0, so the fade-in is heard.
			audioMusica.Play();
			// The volume rises by 5 a second, so it reaches 1 in about 0.2 s and the loop ends.
			while(audioMusica.volume < 1) {
				audioMusica.volume = audioMusica.volume + (Time.deltaTime*5);
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Restores full volume at once, with no fade and no Play call, and only when music is on.
	/// </summary>
	public virtual void voltarMusicaDireto() {
		if(saveSystem.musicOn)
			audioMusica.volume = 1;
	}
	
	public virtual void despausar() {
		if(saveSystem.musicOn && !audioMusica.isPlaying)
			audioMusica.Play();
			
		// Hero sources restart only when sound is on, and only those that pausar found playing.
		// Every hole source is played whatever its state was at pausar.
		if(saveSystem.soundOn) {
			// Only the hero sources that were playing at pausar start again, from the start of
			// their clip, since pausar paused them but Play is used here.
			if(heroTocava)
				audioHero.Play();
			if(heroLoopTocava)
				audiHeroLoop.Play();
			
			for(int i = 0; i < audioBuracos.Length; i++) {
				audioBuracos[i].Play();
			}
		}
	}
	
	/// <summary>
	/// Code 30 fades the music out at 6 a second, switches to musicaTomoe and fades back in. Code
	/// 29 does the same for musicaMenu, but only when that is not already the clip, so repeated
	/// calls leave the menu music alone. Any other code does nothing.
	/// </summary>
	public virtual IEnumerator tocaMusica(int som) {
		if(som == 30) {
			while(audioMusica.volume > 0) {
				audioMusica.volume = audioMusica.volume - ((Time.deltaTime*6));
				yield return null;
			}
			
			audioMusica.clip = musicaTomoe;
			// With music off, the clip is still swapped and the volume still rises, but nothing
			// plays.
			if(saveSystem.musicOn)
				audioMusica.Play();	
				
			while(audioMusica.volume < 1) {
				audioMusica.volume = audioMusica.volume + ((Time.deltaTime*6));
				yield return null;
			}
		} else if(som == 29 ) {
			
			if(audioMusica.clip != musicaMenu) {
				while (audioMusica.volume > 0)
				{
					audioMusica.volume = audioMusica.volume - ((Time.deltaTime * 6));
					yield return null;
				}
				
				audioMusica.clip = musicaMenu;
				if(saveSystem.musicOn)
					audioMusica.Play();	
					
				while(audioMusica.volume < 1) {
					audioMusica.volume = audioMusica.volume + ((Time.deltaTime*6));
					yield return null;
				}
			}
		}
	}
	
	//API
	public virtual IEnumerator playSound(int som) {
		// Music codes 29 and 30 also play here only when sound effects are on, and then only
		// under the music setting.
		if(saveSystem.soundOn) {
			//MUSICA
			if(som == 30) {
				audioMusica.clip = musicaTomoe;
				if(saveSystem.musicOn)
					audioMusica.Play();
			} else if(som == 29) {
				// The menu music is set only when the music source is idle, so a track already
				// playing is not cut off.
				if(!audioMusica.isPlaying) {
					audioMusica.clip = musicaMenu;
					if(saveSystem.musicOn)
						audioMusica.Play();
				}
			//MUNDO AUDIOS
			} else if(som == 0) {
				// Most effects use PlayOneShot on audioHero, so they overlap each other and leave
				// the source's own clip, such as the footsteps from code 28, playing.
				audioHero.PlayOneShot(destruirParede);
			} else if(som == 1) {
				// playSound is an iterator, so its body runs only when it is started as a
				// coroutine. Code 1 then waits 0.3 s before playing the coin clip at 0.6 volume.
				yield return new WaitForSeconds(.3f);
				audioHero.PlayOneShot(moedaCaindo, 0.6f);
			} else if(som == 2) {
				
			} else if(som == 3) {
				
			//	POWERUPS AUDIOS
			} else if(som == 4) {
				audioHero.PlayOneShot(usarPhoenix);
			} else if(som == 5) {
				audioHero.PlayOneShot(phoenix);
			}else if(som == 6) {
				audioHero.PlayOneShot(usarImpu);
			} else if(som == 7) {
				// Codes 7 and 10 share audiHeroLoop2, so starting one replaces the other's clip.
				// stopSound stops this source for code 7 or 10.
				audiHeroLoop2.clip = usandoImpu;
				audiHeroLoop2.Play();
			} else if(som == 8) {
				audioHero.PlayOneShot(usarGaruda);
			} else if(som == 9) {
				audioHero.PlayOneShot(usandoGaruda);
			} else if(som == 10) {
				audiHeroLoop2.clip = usarDoubleCoin;
				audiHeroLoop2.Play();
			} else if(som == 39) {
				droneAudio.clip= fogoDrone;
				droneAudio.Play();
				
			//	HEROI AUDIOS
			} else if(som == 38) {
				audioHero.PlayOneShot(carregaEspada);
			} else if(som == 12) {
				audioHero.PlayOneShot(soco);
			} else if(som == 32) {
				audioHero.PlayOneShot(disparaFoguete);
			} else if (som == 35) {
			    audioHero.PlayOneShot(swordSwing);
			} else if (som == 33) {
			    audioHero.PlayOneShot(expMissil);
			} else if (som == 34) {
			    audioHero.PlayOneShot(droneMove);
			} else if (som == 36) {
			    audioHero.PlayOneShot(droneHeat);
			} else if (som == 37) {
			    audioHero.PlayOneShot(droneExp);
			} else if(som == 13) {
				audioHero.PlayOneShot(chute);
			} else if(som == 14) {
				audioHero.PlayOneShot(pular);
			} else if(som == 15) {
				audioHero.PlayOneShot(rolar);
			} else if(som == 16) {
			
			//MENU AUDIOS
			} else if(som == 17) {
				audioHero.PlayOneShot(abrirSidemenu);			
			} else if(som == 18) {
				audioHero.PlayOneShot(fecharSidemenu);
			} else if(som == 19) {
				audioHero.PlayOneShot(ativarBotao);
			} else if(som == 20) {
				audioHero.PlayOneShot(desativarBotao);
			} else if(som == 21) {
				// Code 21 plays audiHeroLoop with whatever clip it already has, and only when it
				// is idle, so repeated calls don't restart it. Its pitch is set by
				// atualizaVelocidadePassos.
				if(!audiHeroLoop.isPlaying)
					audiHeroLoop.Play();	
			} else if(som == 28) {
				// Code 28 loops the footsteps on audioHero until stopSound(28). Their pitch
				// follows atualizaVelocidadePassosMenu.
				audioHero.clip = passos;
				audioHero.loop = true;
				audioHero.Play();
			} else if(som == 22) {
				audioHero.PlayOneShot(lojaSlide);
			} else if(som == 23) {
				audioHero.PlayOneShot(confirma);
			} else if(som == 24) {
				audioHero.PlayOneShot(dead);
			} else if(som == 25) {
				audioHero.PlayOneShot(fall);
			} else if(som == 26) {
				audioHero.PlayOneShot(hole);
			} else if(som == 27) {
				audioHero.PlayOneShot(quebrandoFinal);
			} else if(som == 31) {
				audioHero.PlayOneShot(speed);
			}
		}
	}
	
	//API
	public virtual void stopSound(int som) {
		// Only codes 7, 9, 10, 21, 28, 29, 30 and 39 stop anything. Every other code returns or
		// falls through without effect.
		if(som == 30) {
			audioMusica.Stop();
		} else if(som == 29) {
			audioMusica.Stop();
		}else if(som == 0) {
			return;
		} else if(som == 1) {
			return;	
		} else if(som == 2) {
			
		} else if(som == 3) {
			return;
			
		} else if(som == 4) {
			return;
		} else if(som == 6) {
			return;
		} else if(som == 8) {
			return;
		} else if(som == 12) {
			return;
		} else if(som == 13) {
			return;
		} else if(som == 14) {
			return;
		} else if(som == 15) {
			return;
		} else if(som == 16) {
			
		} else if(som == 17) {
			return;
		} else if(som == 19) {
			return;
		} else if(som == 20) {
			return;
		} else if(som == 21) {
			if(audiHeroLoop.isPlaying)
				audiHeroLoop.Stop();
		} else if(som == 28) {
			audioHero.Stop();
			// loop is cleared so that a later Play of another clip on audioHero does not repeat.
			audioHero.loop = false;
		} else if(som == 7) {
			audiHeroLoop2.Stop();
			
		} else if(som == 9) {
			audiHeroLoop2.Stop();
		} else if(som == 10) {
			audiHeroLoop2.Stop();
		} else if (som == 39) {
		    droneAudio.Stop();
		}
	}
	
	/// <summary>
	/// Pitch 1 plays at normal speed; 2 plays twice as fast and higher.
	/// </summary>
	public virtual void atualizaVelocidadePassosMenu(float valor) {
		audioHero.pitch = valor;
	}
	
	public virtual void atualizaVelocidadePassos(float valor) {
		audiHeroLoop.pitch = valor;
	}
}
