// Stand-in for the page-curl book widget's AutoFlip: turns a paper of its book over PageFlipTime
// seconds of frames; at the end the current paper moves by one, the pages are updated, the book's
// OnFlip runs, then the caller's callback.
using System;
using System.Collections;
using UnityEngine;

public class AutoFlip : MonoBehaviour
{
    public BookPro ControledBook;
    public float PageFlipTime = 0.5f;

    BookPro Book => ControledBook ? ControledBook : ControledBook = GetComponent<BookPro>();

    // Turns the right page over to the left (forwards); false at the last page or while turning.
    public bool FlipRightPage(Action onDone = null) => Flip(1, onDone);

    // Turns the left page back over to the right; false at the first page or while turning.
    public bool FlipLeftPage(Action onDone = null) => Flip(-1, onDone);

    bool Flip(int direction, Action onDone)
    {
        BookPro book = Book;
        if (book.tweening || (direction > 0 ? book.IsLastPage() : book.IsFirstPage())) return false;
        book.tweening = true;
        StartCoroutine(Turn(book, direction, onDone));
        return true;
    }

    IEnumerator Turn(BookPro book, int direction, Action onDone)
    {
        for (float t = 0f; t < PageFlipTime; t += Time.deltaTime)
        {
            yield return null;
        }
        book.tweening = false;
        book.CurrentPaper += direction;
        book.UpdatePages();
        book.OnFlip.Invoke();
        onDone?.Invoke();
    }
}
