/// <summary>
/// Holds a rows and columns pair; the constructor takes columns first.
/// </summary>
public class Grid
{
    #region Fields

    public int Rows;
    public int Columns;

    #endregion



    #region Constructor

    public Grid(int columns, int rows)
    {
        Rows    = rows;
        Columns = columns;
    }
    #endregion
}
