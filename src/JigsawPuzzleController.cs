using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The puzzle of the Jigsaw/JigsawPuzzle prefab. SetUpPuzzle lays out the pieces of a pieces
/// prefab, each showing its part of the picture, loose in the tray; a piece dropped near its place
/// snaps there and stays, and when every piece is in place the puzzle is complete.
/// </summary>
public class JigsawPuzzleController : CalletorSingleton<JigsawPuzzleController>
{
    // How near its place, in the board's units, a dropped piece snaps into it.
    private const float cSnapDistance = 40f;

    // The pieces prefab is laid on the board: each piece's place is its position in the prefab.
    [SerializeField] private RectTransform _Board;
    // Loose pieces start at random points of the tray.
    [SerializeField] private RectTransform _Tray;

    private GameObject mPiecesPrefab;
    private Texture mPicture;
    private GameObject mPieces;
    private int mPiecesLeft;

    public void SetUpPuzzle(GameObject piecesPrefab, Texture picture)
    {
        mPiecesPrefab = piecesPrefab;
        mPicture = picture;
        if (mPieces != null)
        {
            Destroy(mPieces);
        }

        mPieces = Instantiate(piecesPrefab, _Board);
        Rect whole = ((RectTransform)mPieces.transform).rect;
        Rect tray = _Tray.rect;
        mPiecesLeft = 0;
        foreach (JigsawPuzzlePiece piece in mPieces.GetComponentsInChildren<JigsawPuzzlePiece>())
        {
            RectTransform rectTransform = (RectTransform)piece.transform;
            Rect part = rectTransform.rect;
            float left = rectTransform.localPosition.x + part.x - whole.x;
            float bottom = rectTransform.localPosition.y + part.y - whole.y;

            RawImage image = piece.GetComponent<RawImage>();
            image.texture = picture;
            image.uvRect = new Rect(left / whole.width, bottom / whole.height, part.width / whole.width, part.height / whole.height);

            piece.Place = rectTransform.localPosition;
            piece.IsPlaced = false;
            Vector3 loose = new Vector3(Random.Range(tray.x, tray.x + tray.width), Random.Range(tray.y, tray.y + tray.height), 0f);
            rectTransform.position = _Tray.position + Vector3.Scale(_Tray.lossyScale, loose);
            mPiecesLeft++;
        }
    }

    /// <summary>
    /// A piece dropped away from its place stays where it was dropped.
    /// </summary>
    public void OnPieceDropped(JigsawPuzzlePiece piece)
    {
        if (Vector3.Distance(piece.transform.localPosition, piece.Place) > cSnapDistance)
        {
            return;
        }

        piece.transform.localPosition = piece.Place;
        piece.IsPlaced = true;
        mPiecesLeft--;
        if (mPiecesLeft == 0)
        {
            Complete();
        }
    }

    /// <summary>
    /// Bound to the puzzle's back button: the gallery comes back in place of the puzzle.
    /// </summary>
    public void OnClickBack()
    {
        CalletorSingleton<JigsawUIManager>.Get.UnloadPuzzle();
        CalletorSingleton<JigsawUIManager>.Get.LoadGallery();
    }

    private void Complete()
    {
        GameCompletePopup popup = CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
        popup.InitialisePlayAgainButton(PlayAgain);
        popup.Show();

        if (CalletorSingleton<EventsManager>.Get)
        {
            // The slider's sizes and the analytics' sizes are in the same order.
            var size = (MinigamesEventsManager.JigsawSize)(int)CalletorSingleton<JigsawUIManager>.Get.SelectedDifficulty;
            CalletorSingleton<EventsManager>.Get.MinigamesEventsManager.AnalyticsJigsawGamesStartedOrCompleted(size, 0, true, CalletorSingleton<RealmManager>.Get.CurrentRealm, mPicture.name);
        }
    }

    private void PlayAgain()
    {
        SetUpPuzzle(mPiecesPrefab, mPicture);
    }
}
