/*
 * Drives a wheel's slip effects. On start it picks day or night prefabs from the loaded level
 * name, creates particle objects parented to the wheel collider and caches their emitters. Each
 * physics step reads the wheel's ground contact into the shared hit field and sets the audio pitch
 * from slip or rpm. Every 0.3 seconds it also refreshes particle emission. A strong slip creates a
 * skid-mark object at the contact point and keeps moving it. When the wheel leaves the ground,
 * every emitter is zeroed and the skid reference is dropped.
 */
using UnityEngine;

public class WheelSlip : MonoBehaviour { 

    public WheelCollider wheelCollider;
	public GameObject particleGrassPrefab;
	public GameObject particleGrassObject;
	public GameObject particleGravelPrefab;
	public GameObject particleGravelPrefabSmoke;
	public GameObject particleGravelObject;
	public GameObject particleGravelObjectSmoke;
	public GameObject particleWaterObject;
	public GameObject particleWaterPrefab;
	
	public GameObject particleGrassPrefabNight;
	public GameObject particleGravelPrefabNight;
	public GameObject particleGravelPrefabSmokeNight;

	public GameObject particleGrassPrefabDay;
	public GameObject particleGravelPrefabDay;
	public GameObject particleGravelPrefabSmokeDay;
	
	/// <summary>
	/// Shared by FixedUpdate and the emit methods, and each of them refills it through GetGroundHit
	/// before reading it.
	/// </summary>
	private WheelHit hit;
	
	public GameObject tireSlip;
	public GameObject tireSlipNight;
	public GameObject tireSlipDay;

	public GameObject tireSlip2;
	/// <summary>
	/// Holds the skid mark currently being dragged. Null means the next strong slip creates a new
	/// one, and older marks are left where they were placed.
	/// </summary>
	private GameObject aTireSlip;
	
	private ParticleEmitter particleEmitterGravel;
	private ParticleEmitter particleEmitterGrass;
	private ParticleEmitter particleEmitterGravelSmoke;
	private ParticleEmitter particleEmitterWater;
	
    /// <summary>
    /// Value 0 enables the gravel and smoke emitters and selects tireSlip, while 1 selects
    /// tireSlip2.
    /// </summary>
    private int terrainType;
    private float timeTerrainEffects;
	private GeneralManager generalManager;
	
	/// <summary>
	/// 1 means sound on and 0 means muted, matching the "soundOn" preference.
	/// </summary>
	private int unMuted = 1;

    private void Start()
    {
		if (audio != null) {
		    // Defaults to 1 (sound on) when the preference has never been saved.
		    unMuted = PlayerPrefs.GetInt("soundOn", 1);
			if (unMuted == 0) {
				audio.mute = true;
			}
			
			// The level named "VelnefenTest2" silences the wheel audio whatever the preference
			// says.
			if (Application.loadedLevelName.CompareTo("VelnefenTest2") == 0 && audio != null) {
			    audio.mute = true;
				audio.Stop();
				audio.volume = 0f;
			}
		}		
  
        // Starts the 0.3 second effect timer at level load.
        timeTerrainEffects=Time.timeSinceLevelLoad;
		
		// Any level name containing "Night" selects the night variants. Otherwise the day variants
		// overwrite the same fields, and the grass prefab is not swapped.
		if (Application.loadedLevelName.Contains("Night")) {
			particleGravelPrefabSmoke = particleGravelPrefabSmokeNight;
			particleGravelPrefab = particleGravelPrefabNight;
			tireSlip=tireSlipNight;
		} else {
			particleGravelPrefabSmoke = particleGravelPrefabSmokeDay;
			particleGravelPrefab = particleGravelPrefabDay;
			tireSlip=tireSlipDay;
		}
		
		if (particleGravelPrefabSmoke!=null)
		{
			// Placed 0.2 units up and 2 units along world back from the wheel, then parented so it
			// follows the wheel afterwards.
			particleGravelObjectSmoke = Instantiate(particleGravelPrefabSmoke, wheelCollider.transform.position+Vector3.up*0.2f + Vector3.back * 2f, Quaternion.identity) as GameObject;
			particleGravelObjectSmoke.transform.parent=wheelCollider.transform;
			particleEmitterGravelSmoke=particleGravelObjectSmoke.particleEmitter;
		}
		
		if (particleGravelPrefab!=null)
		{
			particleGravelObject = Instantiate(particleGravelPrefab, wheelCollider.transform.position, Quaternion.identity) as GameObject;
			particleGravelObject.transform.parent=wheelCollider.transform;
			particleEmitterGravel=particleGravelObject.particleEmitter;
		}
		
		if (particleGrassPrefab!=null)
		{
			particleGrassObject = Instantiate(particleGrassPrefab, wheelCollider.transform.position, Quaternion.identity) as GameObject;
			particleGrassObject.transform.parent=wheelCollider.transform;
			particleEmitterGrass=particleGrassObject.particleEmitter;
		}
		
		if (particleWaterPrefab!=null)
		{
			particleWaterObject = Instantiate(particleWaterPrefab, wheelCollider.transform.position, Quaternion.identity) as GameObject;
			particleWaterObject.transform.parent=wheelCollider.transform;
			particleEmitterWater=particleWaterObject.particleEmitter;
		}

    }
	
	
    private void FixedUpdate(){
		if (generalManager == null)
		{
			// Requires a scene object named "menu" carrying a GeneralManager.
			GameObject go = GameObject.Find("menu");
			generalManager = go.GetComponent<GeneralManager>();
		}
		else
		{
			// Because this check sits in the else branch, the step that first caches the manager
			// runs without it. After that, steps are skipped on slow devices and during the first
			// nine seconds.
			if (generalManager.isSlowDevice || Time.timeSinceLevelLoad<9)  return;

		}
		
		  // if not grounded than stop the emitting.
        if (!wheelCollider.GetGroundHit(out hit))
        {
            // Smoke emitting.
            emitSmoke();
            // Gravel emitting
            emitGravel();

            emitGrass();
			
            emitWater();
            // Destroy tire slip texture link.
            aTireSlip=null;
			return;			
        }
        // Change pitch of wheel sound according to wheel speed.
        changePitch();
		
		// With a 0.02 second physics step, this passes on roughly every 16th step.
		if (Time.timeSinceLevelLoad - timeTerrainEffects> 0.3f)
        {
			terrainDetection();
			
			// Smoke emitting.
	        emitSmoke();
	        // Gravel emitting
	        emitGravel();
	        // Grass emitting.
	        emitGrass();
	        // Water emitting.
	        emitWater();
			
        	timeTerrainEffects=Time.timeSinceLevelLoad;	
		}
		
		
        // if slippering against ground than create tire slip on the ground.
        if (Mathf.Abs(hit.sidewaysSlip) > 8 || Mathf.Abs(hit.forwardSlip) > 8)
        {
			// if there are no tire slip instance than create it.
			if (aTireSlip == null)
			{				           
				// Type 0 uses tireSlip and type 1 uses tireSlip2. Any other type leaves aTireSlip
				// null, so creation is retried on every slipping step. The slip threshold of 8
				// applies to either direction.
				if (terrainType == 0)
				{
					aTireSlip = Instantiate(tireSlip, hit.point, Quaternion.identity) as GameObject;
				}
				if (terrainType == 1)
				{
					aTireSlip = Instantiate(tireSlip2, hit.point, Quaternion.identity) as GameObject;
				}				
			}
			else
			{
				// Move tire slip instance to the new position.
				aTireSlip.transform.position = hit.point;
			}
        }
        else {
			// if no slipping no tire slip.
			aTireSlip=null;
		}
    
    }
	
	private void terrainDetection() {
	}
	
	private void emitSmoke() { 
		
		if(particleEmitterGravelSmoke==null) {
			
			return;
		}
		// Smoke stays off on any terrain other than type 0, and also when airborne.
		if(!wheelCollider.GetGroundHit(out hit) || terrainType!=0)//terrain type
		{
			particleEmitterGravelSmoke.minEmission = 0;
			particleEmitterGravelSmoke.maxEmission = 0;
			
			return;
		}
		// Emission is half the sideways slip, capped at 2. Because the threshold is 5, the raw
		// value is always above 2.5, so every slip over 5 emits at 2.
		if (Mathf.Abs(hit.sidewaysSlip)>5)
		{
			// Set particle emitter.
			float emission = Mathf.Abs(hit.sidewaysSlip)/2;
			if (emission>2){
				emission = 2;
			}
			particleEmitterGravelSmoke.minEmission = emission;
			particleEmitterGravelSmoke.maxEmission = emission;
			particleEmitterGravelSmoke.localVelocity = Vector3.up * 0.1f;
			particleEmitterGravelSmoke.maxEnergy = 3.5f;    // Max emitting time
			particleEmitterGravelSmoke.minEnergy = 3.5f;     // Min emitting time
		} else {
			// if not slipping than stop emmiting particles.
			particleEmitterGravelSmoke.minEmission = 0;
			particleEmitterGravelSmoke.maxEmission = 0;
		}
	}
	

	private void emitGravel() {
		if(particleEmitterGravel==null) {
			return;
		}
		if(!wheelCollider.GetGroundHit(out hit) || terrainType!=0)//terrain type
		{
			particleEmitterGravel.minEmission = 0;
			particleEmitterGravel.maxEmission = 0;
			return;
		}
		// Yaws the emitter to the steer angle so debris follows the wheel's heading, keeping its x
		// and z angles.
		particleEmitterGravel.transform.localEulerAngles = new Vector3(
			particleEmitterGravel.transform.localEulerAngles.x,
			wheelCollider.steerAngle,
			particleEmitterGravel.transform.localEulerAngles.z);	
		// Fires when the wheel spins backward relative to the ground by more than 0.42, or by more
		// than 0.15 while sideways slip exceeds 6.
		if(hit.forwardSlip<-0.42||(hit.forwardSlip<-0.15&&Mathf.Abs(hit.sidewaysSlip)>6))
		{
			particleEmitterGravel.maxEnergy = 3;    // Max emitting time
			particleEmitterGravel.minEnergy = 3;     // Min emitting time
			
			particleEmitterGravel.minEmission = 14;		
			particleEmitterGravel.maxEmission = 14;		
			// Backward speed scales with slip. For example, a forwardSlip of -0.5 gives 20 × 1.0 =
			// 20 units back plus 5 up.
			particleEmitterGravel.localVelocity = Vector3.up * 5 + Vector3.back * 20 * (2*Mathf.Abs(hit.forwardSlip));
		}
		else
		{
			particleEmitterGravel.minEmission = 0;
			particleEmitterGravel.maxEmission = 0;
		}
	}
	
	private void emitGrass() {
	}
	
	private void emitWater() {
	}
	
	private void changePitch() {
		
		// Change pitch of car engine sound according to wheel speed.
		if (audio != null) {
			float emission = 0;
			// This is the same condition as gravel spray. A forwardSlip of -0.5 gives 35 + 20 =
			// 55, so pitch ≈ 0.8 + 55/45 ≈ 2.02. Otherwise 900 rpm gives 90, for a pitch of 2.8.
			if(hit.forwardSlip<-0.42||(hit.forwardSlip<-0.15&&Mathf.Abs(hit.sidewaysSlip)>6)) {
				emission = 35-40*hit.forwardSlip;
			} else {
				emission = Mathf.Abs(wheelCollider.rpm)/10;
			}
			
			audio.pitch = 0.8f + emission/45;
			
			// Keeps the pitch within 0.8 to 3. For example, 1200 rpm would give 3.47 and is held
			// at 3.
			if (audio.pitch>3) {
				audio.pitch=3;
			} else if (audio.pitch<0.8f){
				audio.pitch=0.8f;
			}
		}
	}
	
	
	private void mute() {
		if (audio == null) {
			return;
		}
		// Records the muted state alongside silencing the source.
		unMuted = 0;
		audio.mute = true;
	}
	
	private void unMute() {
		if (audio == null) {
			return;
		}
		unMuted = 1;
		// Unmuting never re-enables sound on "VelnefenTest2", which keeps the rule from Start.
		if (Application.loadedLevelName.CompareTo("VelnefenTest2") != 0) {
			audio.mute = false;
		}
	}

}
