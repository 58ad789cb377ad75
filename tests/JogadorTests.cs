/*
 * Checks that a player's life follows its level: 500 at levels 0 and 1, then 550 and 615.
 */
using Xunit;

public class JogadorTests
{
    [Fact]
    public void VidaCresceComONivel()
    {
        Jogador j = new Jogador();
        int[] esperada = { 500, 500, 550, 615 };
        for (int nivel = 0; nivel <= 3; nivel++)
        {
            j.SetNivel(nivel);
            Assert.Equal(esperada[nivel], j.Vida);
        }
    }
}
