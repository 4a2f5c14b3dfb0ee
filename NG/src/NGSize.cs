/*
 * Holds a float width and height, and combines two sizes component by component into a new size
 * without changing either operand.
 */
namespace NG {
public class NGSize {
    public float width;
    public float height;

    /// <summary>
    /// The default size is zero by zero.
    /// </summary>
    public NGSize() {
        width = 0;
        height = 0;
    }

    public NGSize(float width, float height) {
        this.width = width;
        this.height = height;
    }

    public static NGSize operator +(NGSize s1, NGSize s2) {
        return new NGSize(s1.width + s2.width, s1.height + s2.height);
    }

    public static NGSize operator -(NGSize s1, NGSize s2) {
        return new NGSize(s1.width - s2.width, s1.height - s2.height);
    }
}
}
