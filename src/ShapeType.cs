/*
 * Diamond shapes. The value is the shape's worth: a diamond piece pays money times value and a cut
 * piece's life is level times 10 times value. Mining unlocks them in this order.
 */
public enum ShapeType
{
    Triangle = 1,
    Shuttle,
    Shuttle2,
    Shuttle3,
    Square,
    FourTriangleOneSquare,
    Pentagon,
    Hexagon,
    Octagon1,
    TrueDiamond,
}
