/// <summary>
/// Obstacle shape kinds; WallMaker gives BOX half its vertical scale.
/// </summary>
public enum SHAPE {
    CIRCLE, SQUARE, PLUS, MINUS, HEX, TRIANGLE, STAR, BOX
};
