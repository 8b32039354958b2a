using UnityEngine;

/// <summary>
/// Starts the object startOffsetY below its placed position and eases it up; it is destroyed after
/// destroyTime no matter what.
/// </summary>
public class PathPopUpAnim : MonoBehaviour
{
    [Header("Animation Settings")]
    public float startOffsetY = -2f; // Mulai di bawah (dalam tanah)
    public float moveSpeed = 5f;     // Kecepatan naik
    public float destroyTime = 4f;   // Hilang total setelah 4 detik

    private Vector3 targetPos;

    void Start()
    {
        // Simpan posisi asli sebagai target
        targetPos = transform.position;

        // Paksa posisi awal ada di bawah
        transform.position = new Vector3(transform.position.x, transform.position.y + startOffsetY, transform.position.z);

        // Hancurkan objek ini setelah 'destroyTime' detik agar memori ringan
        Destroy(gameObject, destroyTime);
    }

    void Update()
    {
        // Terus bergerak naik ke posisi asli (Lerp)
        transform.position = Vector3.Lerp(transform.position, targetPos, moveSpeed * Time.deltaTime);

        // Optimasi: Matikan script update jika sudah sampai (biar gak boros)
        if (Vector3.Distance(transform.position, targetPos) < 0.01f)
        {
            transform.position = targetPos;
            // Disabling only stops Update; the destroy queued in Start still fires.
            this.enabled = false;
        }
    }
}
