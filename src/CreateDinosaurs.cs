/*
 * Spawns one dinosaur sprite and a radar marker at its position, and plays a repeating radar sound
 * while they exist. SetDinoActive(true) runs ChooseRandomRange, MakeRandomDinosour and
 * MakeRadarPoint in that order, because each step reads the field the previous one set (numZ, then
 * newDinosour). SetDinoActive(false) destroys both objects and clears soundEffect, which Update
 * checks every frame to tick the sound timer or stop the AudioSource.
 */
using UnityEngine;
public class CreateDinosaurs : MonoBehaviour     {
    [SerializeField] float minDinosaurOnScene;
    [SerializeField] float maxDinosaurOnScene;
    [SerializeField] private GameObject radarPrefab;
    [SerializeField] private AudioClip[] audClip;
    private AudioSource audSource;
    public GameObject dinosourPrefab;
    public Sprite[] dinosourSprites;
    Sprite dinosourSprite;
    Vector3 dinosourPosition;
    float dinoPositionZ;
    Vector3 radarFreimPosition;   
    Quaternion fraimQuaternion;
    float dinosourOnSceneTime;  
    float dinosourIsVisible;
    GameObject newDinosour;
    GameObject newRadarPrefab;
    bool destroyDinosour = false;
    float numZ;
   private float timer;
   private bool soundEffect;
   private int chooseNum;
    void Start ()
    
    {
        fraimQuaternion = new Quaternion(-90, 90, -90, 180);
        // Start overwrites whatever range was set in the inspector, so the random time below
        // always lies between 3 and 10.
        minDinosaurOnScene = 3;
        maxDinosaurOnScene = 10;
        dinosourOnSceneTime = Random.Range(minDinosaurOnScene, maxDinosaurOnScene);  
        destroyDinosour = false;
        audSource = GetComponent<AudioSource>();
        timer = 1;
        soundEffect = false;
    }
    
    void Update() {
        if (soundEffect) {
            RadarSoundEffect();
        }
        else {
            audSource.Stop();
        }
    }
  public void SetSprite(Sprite sp) {
        dinosourSprite = sp;
    }
  public void SetDinoActive(bool din) {
       
        if (din)
        {  
            // Must run first: MakeRandomDinosour reads numZ, and MakeRadarPoint reads
            // newDinosour's position.
            ChooseRandomRange();
            MakeRandomDinosour();
            MakeRadarPoint();
            soundEffect = true;
        }
        else {
            Destroy(newDinosour, 0);
            Destroy(newRadarPrefab, 0);
            soundEffect = false;
        }
}
     public void MakeRandomDinosour()
    {
        // The integer overload of Random.Range excludes its maximum, so x is one of 0 to 4, while
        // y is a float from 0 to 1.
        dinosourPosition = new Vector3(Random.Range(0, 5), Random.Range(0f, 1f), numZ);            
        newDinosour = Instantiate(dinosourPrefab);
        newDinosour.GetComponent<SpriteRenderer>().sprite = dinosourSprite;
        newDinosour.transform.position = dinosourPosition;
        dinosourOnSceneTime = Random.Range(minDinosaurOnScene, maxDinosaurOnScene);       
    }
   public void MakeRadarPoint()
    {
        newRadarPrefab = Instantiate(radarPrefab, newDinosour.transform.position, Quaternion.Euler(90, 0, 90));           
    }
    public void ChooseRandomRange() {
        // Picks 0 or 1 with equal odds, choosing between a far band of z values (-19, -18, -17)
        // and a near band (-6, -5, -4, -3).
        int chooseNum = Random.Range(0, 2);
        if (chooseNum == 0) {
            numZ = Random.Range(-19, -16);
        } 
        if (chooseNum > 0) {
            numZ = Random.Range(-6, -2);
        }
    }
    public void RadarSoundEffect() {
        // Counts down from 1 second, so while soundEffect stays true the clip restarts about once
        // a second, for example after 60 frames at 60 fps.
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            audSource.Play();
            timer = 1;
        }
    }
   }
