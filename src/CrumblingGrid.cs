using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Wajib untuk List

/// <summary>
/// Builds a columns x rows grid of kinematic tiles from sliced sprites, then on request drops the
/// outer columns in pairs from both edges toward a safe middle band.
/// </summary>
public class CrumblingGrid : MonoBehaviour
{
    [Header("Grid Settings")]
    public int columns = 35;
    public int rows = 25;

    [Header("Assets")]
    public Sprite[] spriteSlices;

    [Header("Crumble Settings")]
    public float columnDelay = 0.1f;
    public int centerSafeColumns = 10; // Jumlah kolom tengah yang tidak akan jatuh (Aman)
    public int sortingLayerID = -10;   // Layer tepat di belakang frame Radio

    // Data internal untuk menyimpan urutan kolom
    private List<List<Rigidbody2D>> gridColumns = new List<List<Rigidbody2D>>();
    private bool isCrumbling = false;

    void Start()
    {
        BuildGrid();
    }

    void BuildGrid()
    {
        // Slices must be row-major with exactly columns * rows entries; on mismatch nothing is
        // built and a later crumble finds no column lists.
        if (spriteSlices.Length != columns * rows)
        {
            Debug.LogError("Jumlah Sprite tidak cocok dengan Columns x Rows! Cek lagi.");
            return;
        }

        // 1. Inisialisasi List Kolom (agar kita tahu tile mana di kolom ke-berapa)
        for (int i = 0; i < columns; i++)
        {
            gridColumns.Add(new List<Rigidbody2D>());
        }

        // All tiles take the size of the first slice, so slices of unequal size will overlap or
        // leave gaps.
        float tileWidth = spriteSlices[0].bounds.size.x;
        float tileHeight = spriteSlices[0].bounds.size.y;

        // Centers the grid on this transform; e.g. 35 columns of width 1 puts the first tile
        // center at x - 17.
        float startX = transform.position.x - ((columns * tileWidth) / 2f) + (tileWidth / 2f);
        float startY = transform.position.y + ((rows * tileHeight) / 2f) - (tileHeight / 2f);

        // 2. Loop Pembuatan Tile
        for (int y = 0; y < rows; y++)
        {
            for (int x = 0; x < columns; x++)
            {
                // Row-major index: tile (x=2, y=1) with 35 columns reads slice 37.
                int index = (y * columns) + x;
                if (index < spriteSlices.Length)
                {
                    GameObject piece = new GameObject($"Tile_{x}_{y}");
                    piece.transform.parent = transform;

                    float posX = startX + (x * tileWidth);
                    float posY = startY - (y * tileHeight);
                    piece.transform.position = new Vector3(posX, posY, 0);

                    SpriteRenderer sr = piece.AddComponent<SpriteRenderer>();
                    sr.sprite = spriteSlices[index];
                    // The value goes into sortingOrder, not a sorting layer, so it orders tiles
                    // within their layer.
                    sr.sortingOrder = sortingLayerID;

                    // Pasang RigidBody (TETAP DIAM / KINEMATIC)
                    Rigidbody2D rb = piece.AddComponent<Rigidbody2D>();
                    // Kinematic keeps tiles still and unaffected by gravity until DropColumn
                    // switches them to Dynamic.
                    rb.bodyType = RigidbodyType2D.Kinematic;

                    // Masukkan ke dalam List kolom sesuai X-nya
                    gridColumns[x].Add(rb);
                }
            }
        }
    }
    
 

    // --- FUNGSI YANG DIPANGGIL OLEH RADIO ---
    public void TriggerCrumble()
    {
        // Guard so the crumble runs once; repeated calls or K presses are ignored.
        if (!isCrumbling)
        {
            isCrumbling = true;
            StartCoroutine(CrumbleRoutine());
        }
    }

    IEnumerator CrumbleRoutine()
    {
        // Hitung batas kolom yang akan aman di tengah
        int safeCount = Mathf.Clamp(centerSafeColumns, 0, columns);
        // Example: 35 columns with 10 safe leaves 12 per side. An odd remainder adds one more safe
        // column on the right.
        int sideCount = (columns - safeCount) / 2;

        // Titik runtuh menuju ujung
        int stopLeftIndex = sideCount;
        // Columns strictly between stopLeftIndex - 1 and stopRightIndex + 1 stay standing.
        int stopRightIndex = (columns - 1) - sideCount;

        // Variabel penelusur, mulai dari ujung kiri dan ujung kanan
        int currentLeft = 0;
        int currentRight = columns - 1;

        // Selama pointer kiri belum sampai ke titik aman tengah ATAU pointer kanan belum sampai ke titik aman tengah
        while (currentLeft < stopLeftIndex || currentRight > stopRightIndex)
        {
            // Jatuhkan kolom dari arah kiri
            if (currentLeft < stopLeftIndex)
            {
                // Left and right columns fall in the same step, then wait columnDelay before the
                // next pair inward.
                StartCoroutine(DropColumn(gridColumns[currentLeft], -1f)); // -1f artinya putar ke kiri
                currentLeft++;
            }

            // Jatuhkan kolom dari arah kanan (Melakukan ini serentak dalam satu ketukan delay)
            if (currentRight > stopRightIndex)
            {
                StartCoroutine(DropColumn(gridColumns[currentRight], 1f)); // 1f artinya putar ke kanan
                currentRight--;
            }

            // Tunggu sebentar sebelum menembus kolom berikutnya ke tengah
            yield return new WaitForSeconds(columnDelay);
        }
    }

    /// <summary>
    /// Releases every tile in one column at once and destroys each 4 s later; null entries are
    /// skipped.
    /// </summary>
    IEnumerator DropColumn(List<Rigidbody2D> columnBlocks, float dir)
    {
        // Berikan gaya ke semua blok di kolom tersebut
        foreach (Rigidbody2D rb in columnBlocks)
        {
            if (rb != null)
            {
                // Ubah tipe ke Dynamic (mulai terpengaruh gravitasi)
                rb.bodyType = RigidbodyType2D.Dynamic;

                // Kecepatan jatuh acak agar kelihatan organik
                rb.gravityScale = Random.Range(1.5f, 2.5f);

                // Berputar sedikit saat jatuh (Torque)
                rb.AddTorque(Random.Range(1f, 5f) * dir, ForceMode2D.Impulse);

                // Hancurkan setelah 4 detik (Optimasi)
                Destroy(rb.gameObject, 4f);
            }
        }
        // The loop finishes before this yield, so the column falls within a single frame.
        yield return null;
    }
    void Update()
    {
        // Shortcut: Tekan 'K' untuk jatuhin bingkainya
        if (Input.GetKeyDown(KeyCode.K))
        {
            // Debug shortcut, active in every build.
            TriggerCrumble();
        }
    }
}
