/*
 * Runs the on-screen driving controls. UI buttons write throttle, reverse and handbrake values
 * straight into VehicleStandardInput's static fields. The foot brake is held in a static flag, and
 * Update turns that flag into a brake value every frame. The steering buttons only set ok_kontrol
 * flags. The pause methods stop time and audio, and they restore both before any scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EVP
{
public class button_ic : MonoBehaviour
{
		public GameObject vites_d;
		public GameObject vites_r;		
		public GameObject stop;
		public GameObject pauseObje;
		public GameObject steer_left;
		public GameObject steer_right;
		public GameObject ok;
		public GameObject tilt;
		public GameObject control;

		/// <summary>
		/// This flag is static, so every button_ic shares it; Start resets it.
		/// </summary>
		private static bool frenDurumu = false;
		private bool vitesDurumu;
		public VehicleStandardInput v_input;

		private int car_index;
		private bool pause_degeri;


		void OnEnable()
		{
			if( v_input == null )
				v_input = GetComponent<VehicleStandardInput>();
		}

		void Start () {
			vitesDurumu = false;
			frenDurumu = false;
			pause_degeri = false;
			// A control value of 3 shows tilt, 2 shows ok, 1 shows steer_right, and any other
			// value shows steer_left.
			if (PlayerPrefs.GetInt ("control", 0) == 3) {
				steer_right.SetActive (false);
				steer_left.SetActive (false);
				tilt.SetActive (true);
				ok.SetActive (false);
			} else if (PlayerPrefs.GetInt ("control", 0) == 2) {
				ok.SetActive (true);
				steer_left.SetActive (false);
				tilt.SetActive (false);
				steer_right.SetActive (false);
			} else if (PlayerPrefs.GetInt ("control", 0) == 1) {
				tilt.SetActive (false);
				steer_left.SetActive (false);
				ok.SetActive (false);
				steer_right.SetActive (true);
			} else {
				steer_left.SetActive (true);
				steer_right.SetActive (false);
				tilt.SetActive (false);
				ok.SetActive (false);
			}
			// The gear buttons are found by tag, which replaces whatever was assigned in the
			// inspector.
			vites_r = GameObject.FindGameObjectWithTag ("vitesr");
			vites_d = GameObject.FindGameObjectWithTag ("vitesd");
			vites_d.SetActive (true);
			vites_r.SetActive (false);

			AudioListener.volume = PlayerPrefs.GetFloat ("sound", 0.5f);
		}

		void Update () {
			// The brake is written again every frame, so it stays on for as long as the button is
			// held.
			if (frenDurumu == true)
				VehicleStandardInput.brake = 1;
			else
				VehicleStandardInput.brake = 0;			
		}



		/// <summary>
		/// /////////////////////// ui içinde kullanılacaklar ///////////////////
		/// </summary>
		public void TogglePause()
		{
			pause_degeri = !pause_degeri;

			if (pause_degeri == true) {
				Time.timeScale = 0;
			} else {				
				Time.timeScale = 1;
			}
		}

		public void Gaz()
		{
			// While vitesDurumu is false the pedal writes gaz; once Vites_D has set it to true,
			// the same pedal writes fren instead.
			if (!vitesDurumu) {
				VehicleStandardInput.gaz = 1;
			} else if(vitesDurumu == true) {
				VehicleStandardInput.fren = 1;
			}
		}
		public void Gaz_Cek()
		{
			// Releasing the pedal clears both values, whichever one Gaz set.
			VehicleStandardInput.gaz = 0;
			VehicleStandardInput.fren = 0;
		}

		public void Fren()
		{
			frenDurumu = true;
			if (stop)
				stop.SetActive (true);
		}
		public void Fren_Cek()
		{
			frenDurumu = false;
			if (stop)
				stop.SetActive (false);
		}

		public void El_Fren()
		{
			VehicleStandardInput.elFreni = 1;
		}
		public void El_Fren_Cek()
		{
			VehicleStandardInput.elFreni = 0;

		}

		public void Vites_D()
		{
			vitesDurumu = true;
			vites_d.SetActive (false);
			vites_r.SetActive (true);
		}
		public void Vites_R()
		{
			vitesDurumu = false;
			vites_d.SetActive (true);
			vites_r.SetActive (false);
		}

		public void Sol()
		{
			ok_kontrol.sol_deger = true;
		}
		/// <summary>
		/// Setting sol_deger2 on release makes ok_kontrol steer the wheel back to centre.
		/// </summary>
		public void Sol_Cek()
		{
			ok_kontrol.sol_deger = false;
			ok_kontrol.sol_deger2 = true;
		}
		public void Sag()
		{
			ok_kontrol.sag_deger = true;
		}
		public void Sag_Cek()
		{
			ok_kontrol.sag_deger = false;
			ok_kontrol.sag_deger2 = true;
		}

		public void Ana_Menu()
		{
			SceneManager.LoadScene (0);
		}

		public void Garaj()
		{
			SceneManager.LoadScene (1);
		}
		public void Restart()
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);

		}
		public void Ana_Menu_Pause()
		{
			// Time.timeScale and AudioListener.pause are global and carry over into the next
			// scene, so they are restored before loading.
			pause_function ();
			SceneManager.LoadScene (0);
		}

		public void Garaj_Pause()
		{
			pause_function ();
			SceneManager.LoadScene (1);
		}
		public void Restart_Pause()
		{
			pause_function ();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);

		}
		public void Continue()
		{
			pause_function ();
		}
		public void Pause()
		{
			pauseObje.SetActive (true);
			AudioListener.pause = true;
			Time.timeScale = 0;
			control.SetActive (false);
		}

		private void pause_function()
	{
		if (pauseObje != null)
		{
				pauseObje.SetActive (false);
				AudioListener.pause = false;
				Time.timeScale = 1;
				// Resetting pause_degeri keeps a later TogglePause in step with the resumed state.
				pause_degeri = false;
				control.SetActive (true);
		}
		}

}
}
