/*
 * Chooses the computer's move with a negamax alpha-beta search over copies of the game.
 * waitingForMove searches from the live game and plays the tray found at the root. alphaBeta tries
 * each non-empty tray of the side to move on a pooled copy and recurses. Scores are from the view
 * of the side to move, so a child's score is negated only when the turn passes.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * alphabeta(alpha, beta)
 *   if depth == 0 or no legal moves
 *     return value of game state
 *   for i = 1 to 6, while alpha < beta
 *     try i
 *       if can move (didnt' skip past mancala)
 *         depth--
 *         value = -alphaBeta(-beta, -alpha)
 *         depth++
 *         if value > alpha
 *           alpha = value
 *           set bestmove = i
 *       else
 *         Can't move, ie I skipped past my mancala
 *           depth--
 *           value = alphaBeta(alpha, final beta) <<-- properly extend this move.
 *           depth++
 *           if value > alpha
 *             alpha = value
 *             set bestmove = i
 *       unmake i
 *       if beta <= alpha
 *         return alpha
 *   return alpha
 */
public class ComputerPlayer : AbstractPlayer {
	
	/// <summary>
	/// Spare boards reused across the search: getGame takes one, and alphaBeta adds it back after
	/// the child search.
	/// </summary>
	List<KalaharGame> pool = new List<KalaharGame>();
	private class Move {
		private TrayNumber move;
		private int alpha;
		
		public Move(int alpha) {
			this.alpha = alpha;	
		}
		
		public TrayNumber getMove() {
			return move;
		}
		public int getAlpha() {
			return alpha;
		}
		public void setMove(TrayNumber move) {
			this.move = move;
		}
		public void invertAlpha() {
			alpha = -alpha;
		}
		public override string ToString() {
			return move + " at score " + alpha;
		}
	}
	
	/// <summary>
	/// Search depth in plies; alphaBeta stops below 0.5, so a strength of 2.4 searches two plies
	/// and 2.6 searches three.
	/// </summary>
	float depth;
	bool adaptive;
	bool debug = false;
	
	public ComputerPlayer(float strength, bool adaptive) {
		depth = strength;
		this.adaptive = adaptive;
	}
	
	public void setDebug(bool debug) {
		this.debug = debug;
	}
	
	public override bool computerPlayer() {
		return true;
	}
	
	public override void waitingForMove(KalaharGame game) {
		// trackBest is true only at this root call, so only the returned Move carries a tray.
		Move m = alphaBeta(game, depth, -1000, 1000, true);
		game.makeMove(m.getMove());		
	}
	
	public bool isAdaptive() {
		return adaptive;
	}
	
	int indent = 0;
	
	Move alphaBeta(KalaharGame game, float depth, int alpha, int beta, bool trackBest) {
		if (game.isFinished() || depth < 0.5) {
			return new Move(getScore(game));
		}
		Move bestMove = null;
		for(int i = 1; i <= 6; i++) {
			// Trays are numbered 1 to 6 but indexed from 0; empty trays are not legal moves and
			// are skipped.
			int stones = ((game.getMove() == Side.PlayerA) ? game.getSideA(i-1) : game.getSideB(i-1));
			if (stones > 0) {
				TrayNumber tray = getTray(i, game.getMove());
				debugLog("testing move: " + tray + ((bestMove == null)? string.Empty : " Best move so far: " + bestMove));
				indent++;
				KalaharGame theGame = getGame();
				theGame.init(game);
				theGame.makeMove(tray);
				// The turn passed to the opponent, so this searches one ply shallower with the
				// window swapped and negated, then negates back: a child score of 4 for the
				// opponent counts as -4 here.
				if (theGame.getMove() != game.getMove()) {
					Move move = alphaBeta(theGame, depth-1, -beta, -alpha, false);
		            if (bestMove == null || bestMove.getAlpha() < -move.getAlpha()) {
		                bestMove = move;
		                bestMove.invertAlpha();
		                alpha = bestMove.getAlpha();
		                if (trackBest) {
		                    bestMove.setMove(tray);
		                }
		            }
				} else {
					// Extra turn after landing in the own score tray: same depth, same window and
					// no negation, so the bonus move is searched as part of this one.
					Move move = alphaBeta(theGame, depth, alpha, beta, false);
		            if (bestMove == null || bestMove.getAlpha() < move.getAlpha()) {
		                bestMove = move;
		                alpha = bestMove.getAlpha();
		                if (trackBest) {
		                    bestMove.setMove(tray);
		                }
		            }					
				}
				pool.Add(theGame);
				indent--;
				// Cutoff: the opponent would avoid this line, so the remaining trays are not
				// tried.
				if (beta <= alpha) break;
			}
		}
		return bestMove;
	}
	
	TrayNumber getTray(int move, Side side) {
		if (side == Side.PlayerA) {
			switch(move) {
				case 1: return TrayNumber.a1;
				case 2: return TrayNumber.a2;
				case 3: return TrayNumber.a3;
				case 4: return TrayNumber.a4;
				case 5: return TrayNumber.a5;
				case 6: return TrayNumber.a6;
			}
		}
		if (side == Side.PlayerB) {
			switch(move) {
				case 1: return TrayNumber.b1;
				case 2: return TrayNumber.b2;
				case 3: return TrayNumber.b3;
				case 4: return TrayNumber.b4;
				case 5: return TrayNumber.b5;
				case 6: return TrayNumber.b6;
			}
		}
		return TrayNumber.illegal;		
	}
	
	void debugLog(string s) {
		if (debug) {
			for(int i=0;i<indent;i++) {
				Debug.Log("    ");
			}
			Debug.Log(s);
		}
	}
	
	int getScore(KalaharGame game) {
		// For example, A at 10 and B at 7 with B to move gives -3.
		return (game.getMove() == Side.PlayerA) ? (game.getAScore() - game.getBScore()) : (game.getBScore() - game.getAScore());
	}
	
	KalaharGame getGame() {
		if(pool.Count == 0) pool.Add(new KalaharGame());
	    KalaharGame g = pool[0];
	    pool.RemoveAt(0);
	    return g;
	}

}
