/*
 * Builds the chosen level when AfterStart is called. The static level indices are checked in the
 * order checkpoint, park, career, and the first one that is zero or more picks the level prefab
 * and map to spawn. The game managers of the other modes are then switched off. If no index is set
 * and Menu.free is true, a random map and one of its fixed spawn points are used for free driving.
 * Everything is instantiated at the origin with no rotation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace EVP{
	public class level_secimi : MonoBehaviour {

		

		public GameObject car;
		public GameObject[] lvl_park;
		public GameObject[] lvl_checkpoint;
		public GameObject[] lvl_career;	
		public GameObject cp_icon;
		public GameObject addTime;
		public GameObject map_0;
		public GameObject map_1;
		public GameObject map_park;
		public GameObject spawner;
		public GameObject gameManager_cp;
		public GameObject gameManager_park;
		public GameObject gameManager_career;
		public GameObject gameManager_free;

		private int r_num;
		private int r_num2;

		private int car_index;

		public void AfterStart () {

			// With ints, Random.Range excludes the upper bound, so r_num is 0 or 1 and selects
			// map_0 or map_1 in free mode.
			r_num = Random.Range (0, 2);
			Debug.Log (string.Format ("Levels: {0}, {1}, {2}", Level_Cp.selectedLeveL_cp, Level_Park.selectedLeveL_park, Level_Career.selectedLeveL_career));
			if (Level_Cp.selectedLeveL_cp >= 0) {
				// Even levels use map_1 and odd levels use map_0: level 4 gets map_1 and level 7
				// gets map_0.
				if ((Level_Cp.selectedLeveL_cp % 2) == 0) {					
					Instantiate (lvl_checkpoint [Level_Cp.selectedLeveL_cp], new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (cp_icon, new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (map_1, new Vector3 (0, 0, 0), Quaternion.identity);
				} else {
					Instantiate (lvl_checkpoint [Level_Cp.selectedLeveL_cp], new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (cp_icon, new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (map_0, new Vector3 (0, 0, 0), Quaternion.identity);
				}
				gameManager_park.SetActive (false);
				gameManager_career.SetActive (false);
				gameManager_free.SetActive (false);
			} else if (Level_Park.selectedLeveL_park >= 0) {				
				Instantiate (map_park, new Vector3 (0, 0, 0), Quaternion.identity);
				Instantiate (lvl_park [Level_Park.selectedLeveL_park], new Vector3 (0, 0, 0), Quaternion.identity);
				// Park levels use their own map and have the spawner switched off.
				spawner.SetActive (false);
				gameManager_cp.SetActive (false);
				gameManager_career.SetActive (false);
				gameManager_free.SetActive (false);
			} else if (Level_Career.selectedLeveL_career >= 0) {
				// Career levels follow the same even/odd map rule as checkpoint levels.
				if ((Level_Career.selectedLeveL_career % 2) == 0) {
					Instantiate (lvl_career [Level_Career.selectedLeveL_career], new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (map_1, new Vector3 (0, 0, 0), Quaternion.identity);
					
				} else {
					Instantiate (lvl_career [Level_Career.selectedLeveL_career], new Vector3 (0, 0, 0), Quaternion.identity);
					Instantiate (map_0, new Vector3 (0, 0, 0), Quaternion.identity);
				}
				gameManager_cp.SetActive (false);
				gameManager_park.SetActive (false);
				gameManager_free.SetActive (false);
			} else if (Menu.free == true) {
				switch (r_num) {
				case 0:
					// map_0 has three spawn points, chosen by r_num2 from 0 to 2, and each one
					// sets both the position and the heading of the car.
					r_num2 = Random.Range (0, 3);
					Instantiate (map_0, new Vector3 (0, 0, 0), Quaternion.identity);
					if (r_num2 == 2) {
						car.transform.position = new Vector3 (-105,0,215);
						car.transform.rotation = Quaternion.Euler (0, 180, 0);
					} else if (r_num2 == 1) {
						car.transform.position = new Vector3 (66, 0, 120);
					car.transform.rotation = Quaternion.Euler (0, 0, 0);
					} else {
						car.transform.position = new Vector3(141,0,119);
						car.transform.rotation = Quaternion.Euler (0, 45, 0);
					}
					break;
				case 1:
					// map_1 has four spawn points, chosen by r_num2 from 0 to 3.
					r_num2 = Random.Range (0, 4);
					Instantiate (map_1, new Vector3 (0, 0, 0), Quaternion.identity);	
					if (r_num2 == 3) {
						car.transform.position = new Vector3(216,0,120);
						car.transform.rotation = Quaternion.Euler (0, 0, 0);
					} else if (r_num2 == 2) {
						car.transform.position = new Vector3 (65, 0, 141);
						car.transform.rotation = Quaternion.Euler (0, -90, 0);
					} else if (r_num2 == 1) {
					car.transform.position = new Vector3 (45, 0, 194);
						car.transform.rotation = Quaternion.Euler (0, 90, 0);
					} else {
						car.transform.position = new Vector3 (60, 0, 141);
						car.transform.rotation = Quaternion.Euler (0, -90, 0);
					}
					break;
				default:
					break;

				}
				gameManager_cp.SetActive (false);
				gameManager_park.SetActive (false);
				gameManager_career.SetActive (false);

			}




		}
	}
}
