/*
 * Checks that a game started through Partie.JusquAuPlateau reaches the board with three players,
 * each holding the coins of their traveller, with the first player chosen by PlayerManager shown
 * as the current one and the game marked launched.
 */
using Xunit;

public class DepartTests
{
    [Fact]
    public void UnePartieSoloArriveAuPlateauAvecLesPiecesDesVoyageurs()
    {
        // With these arguments the game must have three players, of whom only player 1 is not an
        // AI, as the asserts below require.
        Partie.JusquAuPlateau(1, 2, seed: 4);

        Assert.Equal(3, PlayerManager.pmscript.players.Count);
        foreach (UnityEngine.GameObject player in PlayerManager.pmscript.players)
        {
            PlayerClass pc = player.GetComponent<PlayerClass>();
            Assert.NotNull(pc.personnage);
            // A player's coins (piece) start equal to the starting coins of the traveller they
            // were given (personnage.pieces).
            Assert.Equal(pc.personnage.pieces, pc.piece);
        }
        Assert.False(Partie.Joueur(1).isIA);
        Assert.True(Partie.Joueur(2).isIA && Partie.Joueur(3).isIA);
        Assert.Same(PlayerManager.pmscript.WhoIsFirst(), UIManager.uim.currentPlayer);
        Assert.True(GameManager.gm.gameLaunched);
    }
}
