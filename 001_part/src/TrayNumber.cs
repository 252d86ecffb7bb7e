// The trays in sowing order, counter-clockwise. a1 is player A's leftmost tray at the bottom,
// aScore at A's right, b1 sits opposite a6 next to aScore and bScore at the left.
public enum TrayNumber {
	a1, a2, a3, a4, a5, a6, aScore, b1, b2, b3, b4, b5, b6, bScore, illegal
}
