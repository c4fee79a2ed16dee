/*
 * Turns a mouse or touch drag into a physics launch of this object and shows the aim with world
 * markers and screen dots. OnGUI adds up drag deltas and sets flags, and FixedUpdate reads them to
 * clamp the drag and tilt it to match the surface underneath. FixedUpdate then lays out the
 * markers and, after release, applies the force. Update separately turns layer-31 objects between
 * the camera and this object transparent. FixedUpdate also swaps the object's texture and sets
 * PlayerHealth.isDeath when it comes to rest without power or off the ground.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ikutTouch2 : MonoBehaviour
{
    /// <summary>
    /// True while IsGrounded last found a surface within 0.5 units below; launching and slope
    /// alignment both depend on it.
    /// </summary>
    public bool Ikuti = true;

    public float touchSpeed = 0.015F;
    public int lengthOfPenunjuk = 10;
    public Texture mapOn;
    public Texture mapOff;
    public Texture mapPusing;
    public Transform penunjuk;
    public GUITexture scPoint;
    public AudioClip swoosh;

    /// <summary>
    /// Upper limit on the scaled drag length, so the launch vector never exceeds 2 before kekuatan
    /// is applied.
    /// </summary>
    private float max = 2;

    private Vector3 targetPosition;
    private float xPos;
    private float yPos;
    private float lastXPos;
    private float lastYPos;
    private float newxPos;
    private float newyPos;
    private Vector2 scrPosAwal = Vector2.zero;
    private float jarak;
    private float newzPos;
    /// <summary>
    /// Set by OnGUI while a valid drag is in progress; FixedUpdate uses it to choose between aiming
    /// and idle marker behaviour.
    /// </summary>
    private bool diusap = false;
    /// <summary>
    /// Set on release of a valid drag and cleared by the next FixedUpdate, which applies the launch
    /// once.
    /// </summary>
    private bool lempar = false;
    private bool lempar2 = false;
    /// <summary>
    /// Raised when a second touch appears during a drag; it blocks further drag input until every
    /// touch has ended.
    /// </summary>
    private bool sinyalBatalSentuh = false;


    private Transform alasKontak;
    private Transform[] newPenunjuk;
    private GUITexture[] newscPoint;
    public GUISkin MasterSkin;

    public float kekuatan = 8.8f;

    private Material bentengNormal = null;
    public Material bentengTransparan;

    /// <summary>
    /// Number of launches made; static, so it is shared by all instances, and Awake resets it to 0
    /// when a scene loads.
    /// </summary>
    [HideInInspector]

    public static int langkah = 0;

    void Awake()
    {
        langkah = 0;
    }

    // Use this for initialization
    void Start()
    {
        Ikuti = true;
        // Creates lengthOfPenunjuk world markers and the same number of screen dots once, and
        // reuses them for every aim after that.
        newPenunjuk = new Transform[lengthOfPenunjuk];
        for (int n = 0; n < newPenunjuk.Length; n++)
        {
            newPenunjuk[n] = Instantiate(penunjuk, transform.position, Quaternion.identity);
        }
        newscPoint = new GUITexture[lengthOfPenunjuk];
        for (int n = 0; n < newscPoint.Length; n++)
        {
            newscPoint[n] = Instantiate(scPoint, scPoint.transform.position, Quaternion.identity);
        }

    }

    bool IsGrounded()
    {
        RaycastHit hit;
        // Casts straight down with no length limit; only a hit closer than 0.5 counts as grounded,
        // and the surface it hits is stored in alasKontak.
        if (Physics.Raycast(transform.position, -Vector3.up, out hit))
        {
            if (hit.distance < 0.5F)
            {
                Debug.DrawLine(transform.position, hit.point);
                alasKontak = hit.transform;
                Ikuti = true;
                return true;
            }
            else
            {
                Ikuti = false;
                return false;
            }
        }
        else
        {
            Ikuti = false;
            return false;
        }
    }

    void OnCollisionStay(Collision collision)
    {

    }
    void OnCollisionEnter(Collision collision)
    {
        // Plays the struck object's AudioSource once per contact point, only when the impact speed
        // is above 2.
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.GetComponent<AudioSource>())
            {
                if (collision.relativeVelocity.magnitude > 2)
                {
                    contact.otherCollider.GetComponent<AudioSource>().Play();
                }
            }
        }
    }
    void LateUpdate()
    {

    }
    void Update()
    {
        Transform cameraTransform = Camera.main.transform;
        Vector3 v = transform.position - cameraTransform.position;

        // Get distance of Cube to Camera  along the v vector.
        float facingDistance = v.magnitude;

        // Compute a unit vector in the direction of the object laying behind the object
        Vector3 direction = v / facingDistance;

        // Send the raycast
        RaycastHit hit;
        // The mask has only bit 31 set, so only colliders on layer 31 can block the view and be
        // made transparent.
        if (Physics.Raycast(cameraTransform.position, direction, out hit, facingDistance, 1 << 31))
        {
            Debug.DrawLine(cameraTransform.position, transform.position, Color.green);
            // The previous blocker's material is restored only when the blocker changes, not on
            // every frame.
            if (hit.transform != lastHit) // hanya dilakukan pada objek yg sedang terhit oleh raycast bukan pada constant loop
            {
                // Something else was hit along the way

                if (lastHit != null && lastHit.GetComponent<MeshRenderer>().material != bentengNormal)
                {
                    lastHit.GetComponent<MeshRenderer>().material = bentengNormal;
                }
            }
            // Keeps the blocker's own material in bentengNormal before swapping in the transparent
            // one; the returned material is then stored, so on later frames the comparison sees
            // the object as already swapped.
            if (hit.transform.GetComponent<MeshRenderer>().material != bentengTransparan)
            {
                bentengNormal = hit.transform.GetComponent<MeshRenderer>().material;
                hit.transform.GetComponent<MeshRenderer>().material = bentengTransparan;
                bentengTransparan = hit.transform.GetComponent<MeshRenderer>().material;
            }

            lastHit = hit.transform;


        }
        else
        {
            // When nothing blocks the view, the last blocker gets its material back only if it is
            // still transparent.
            if (lastHit != null && lastHit.GetComponent<MeshRenderer>().material == bentengTransparan)
            {
                lastHit.GetComponent<MeshRenderer>().material = bentengNormal;
            }
            Debug.DrawLine(cameraTransform.position, transform.position, Color.red);
        }
    }

    void OnDrawGizmos()
    {
    }
    /// <summary>
    /// Remembers the last object made transparent, so it can be restored when the view changes.
    /// </summary>
    Transform lastHit; // hanya dilakukan pengecekan objek terhit sekali

    void FixedUpdate()
    {


        // Health and texture checks run only until a goal is scored. With no power left, the
        // object counts as dead once its squared speed falls below 0.00018.
        if (goalSkor.goal == false)
        {
            if (PlayerHealth.isHabis)
            {
                if (GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.00018f)
                {
                    PlayerHealth.isDeath = true;
                }
            }
            // While off the ground, grounding is checked again on every physics step so launching
            // can resume after landing.
            if (Ikuti == false)
            {
                IsGrounded();

            }
            // Airborne and slow (squared speed under 0.08) shows the dizzy texture; a full stop in
            // that state counts as death.
            if (Ikuti == false && GetComponent<Rigidbody>().velocity.sqrMagnitude < 0.08f)
            {
                if (PlayerHealth.isDeath == false)
                {
                    GetComponent<Renderer>().material.SetTexture("_MainTex", mapPusing);

                    if (GetComponent<Rigidbody>().velocity.sqrMagnitude == 0.0f)
                    {

                        PlayerHealth.isDeath = true;


                    }
                }
            }
            else
            {

                if (GetComponent<Renderer>().material.mainTexture != mapOn)
                {


                    GetComponent<Renderer>().material.SetTexture("_MainTex", mapOn);
                }
            }
        }



        if (lempar == true || lempar2 == true)
        {
            lempar = false;
            lempar2 = false;
            // Release is consumed even when a launch is not allowed, and the accumulated drag is
            // cleared so the next drag starts from zero.
            if (Ikuti && PlayerHealth.isHabis == false)
            {
                langkah++;
                Vector3 force = new Vector3(newxPos, newyPos, newzPos);
                // VelocityChange ignores mass; a clamped drag of length 2 gives a speed change of
                // 2 × 8.8 = 17.6.
                GetComponent<Rigidbody>().AddForce(force * kekuatan, ForceMode.VelocityChange);
                if (goalSkor.activeLevel != "12")
                {
                    PlayerHealth.TakePower(1);
                }
                GetComponent<AudioSource>().clip = swoosh;
                GetComponent<AudioSource>().Play();
            }

            xPos = yPos = 0;
        }
        if (diusap == false)
        {
            // When not aiming, each marker eases toward half a unit below the object's height,
            // keeping its x and z.
            foreach (Transform marker in newPenunjuk)
            {
                Vector3 posnjk = new Vector3(marker.position.x, transform.position.y - 0.5f, marker.position.z);
                marker.position = Vector3.Lerp(marker.position, posnjk, Time.deltaTime);
            }
        }
        else
        {
            IsGrounded();
            float dragX = xPos * touchSpeed;
            float dragY = yPos * touchSpeed;

            // The launch vector is recalculated only when the drag changed, otherwise the last one
            // is kept. Example: a drag of (100, 0) × 0.015 gives length 1.5 at angle 0, so newxPos
            // = 1.5 and newzPos = 0; a drag of (200, 0) would give 3, clamped to 2.
            if (xPos != lastXPos || yPos != lastYPos)
            {

                jarak = new Vector2(dragX, dragY).magnitude;
                lastXPos = xPos;
                lastYPos = yPos;

                if (jarak > max) // batas jarak drag mouse
                {
                    jarak = max;
                }
                float sudut = Mathf.Atan2(dragY, dragX); //menghitung sudut mouse lock gizmo (radian)

                newxPos = jarak * Mathf.Cos(sudut);
                // The screen y direction maps to world z with its sign flipped depending on
                // whether a touch is active.
                newzPos = jarak * Mathf.Sin(sudut) * (Input.touchCount > 0 ? 1 : -1);

                if (Ikuti)
                {
                    // Adds a vertical part that follows the surface tilt. alasKontak was just
                    // refreshed by IsGrounded above, and this only runs when grounded.
                    newyPos = newxPos * Mathf.Tan(alasKontak.eulerAngles.z * Mathf.Deg2Rad) - newzPos * Mathf.Tan(alasKontak.eulerAngles.x * Mathf.Deg2Rad);
                }
            }

            // Spreads the markers evenly along the launch vector. With newxPos = 2 and 10 markers,
            // they sit at x offsets 0, 0.2, up to 1.8, each 0.2 above the path.
            float unitxPos = newxPos / lengthOfPenunjuk;
            float unitzPos = newzPos / lengthOfPenunjuk;
            float unityPos = newyPos / lengthOfPenunjuk;

            if (Ikuti && PlayerHealth.isHabis == false)
            {
                int n = 0;
                foreach (Transform marker in newPenunjuk)
                {
                    Vector3 posnjk = new Vector3(transform.position.x + unitxPos * n, transform.position.y + unityPos * n + 0.2f, transform.position.z + unitzPos * n);
                    marker.position = posnjk;
                    n++;
                }
            }
            else
            {
                // When a launch is not possible, the markers drop to world height 0 so they are no
                // longer shown along an aim.
                foreach (Transform marker in newPenunjuk)
                {
                    marker.position = new Vector3(marker.position.x, 0f, marker.position.z);
                }
            }
        }


    }
    void OnGUI()
    {
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);

        // Set up event handler for detecting mouse events:
        Event e = Event.current;
        // Drag input is handled only while time is running, so nothing is aimed while the game is
        // paused.
        if (Time.timeScale > 0)//jadi hilang di tampilan
        {
            if (e.type == EventType.mouseDown)
            {

                // Each press resets the accumulated drag and records where it started, in GUI
                // coordinates with y measured from the top.
                xPos = yPos = 0;
                scrPosAwal.x = e.mousePosition.x;
                scrPosAwal.y = e.mousePosition.y;
            }

            if (e.type == EventType.mouseDrag)
            {

                if (Input.touchSupported == true)
                {
                    if (Input.touchCount > 1)
                    {
                        sinyalBatalSentuh = true;
                    }
                }
                bool batal = Input.touchSupported == true && sinyalBatalSentuh == true;
                // Drags are counted only when not cancelled by multi-touch and only when they
                // started inside the screen.
                if (batal == false && rect.Contains(scrPosAwal))
                {
                    yPos += e.delta.y;
                    xPos += e.delta.x;
                    diusap = true;

                    // titik penunjuk
                    if (PlayerHealth.isHabis == false)
                    {

                        float unitxPos = xPos / lengthOfPenunjuk;
                        float unityPos = yPos / lengthOfPenunjuk;
                        int n = 0;
                        foreach (GUITexture dot in newscPoint)
                        {
                            dot.enabled = true;
                            // GUITexture insets count y from the bottom, so the start point is
                            // flipped with Screen.height. Each dot is a 3×3 pixel square placed at
                            // its fraction of the drag.
                            dot.pixelInset = new Rect(scrPosAwal.x + unitxPos * n, Screen.height - scrPosAwal.y + unityPos * n * (Input.touchCount > 0 ? 1 : -1), 3, 3);
                            n++;
                        }
                    }
                    // end titik penunjuk
                }

            }
            if (e.type == EventType.mouseUp)
            {
                if (Input.touchSupported == true)
                {
                    // Counts touches that are still down. Any remaining touch cancels the drag and
                    // keeps the cancel flag set; the flag clears only when none remain.
                    int isMulti = 0;
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                        {
                            isMulti = isMulti + 1;
                        }
                        //counting touch
                    }
                    if (sinyalBatalSentuh == true && isMulti == 0)
                    {
                        diusap = false;
                    }
                    if (isMulti == 0)
                    {
                        sinyalBatalSentuh = false;
                    }
                    if (isMulti > 0)
                    {
                        sinyalBatalSentuh = true;
                        diusap = false;
                    }
                }
                // Only a drag that survived the touch checks becomes a launch; the dots are hidden
                // on every release.
                if (diusap == true)
                {
                    lempar = true;
                }
                diusap = false;
                foreach (GUITexture dot in newscPoint)
                {
                    dot.enabled = false;
                }
            }
        }
    }

    void OnDestroy()
    {


    }
}
