/*
 * Holds a rectangle's position and size without Unity types; NGG converts Unity Rects to it before
 * calling NGGUI's Layout.
 */
namespace NG {
public struct NGRect {
    public float x;
    public float y;
    public float width;
    public float height;

    public NGRect(float x, float y, float width, float height) {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}
}
