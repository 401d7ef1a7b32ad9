/*
 * Checks the bounds of a Playlist: slots 0 to 6 are valid, and appending at Anzahl_Einträge fills
 * them one by one.
 */
using Miniwebradioplayer.Playlist;
using Miniwebradioplayer.Playlist.Ausnahmen;
using Xunit;

namespace Miniwebradioplayer.Tests
{
    public class PlaylistTests
    {
        [Fact]
        public void Indizes_außerhalb_von_0_bis_6_werden_abgewiesen()
        {
            Playlist.Playlist playlist = new Playlist.Playlist();

            // Below 0 and above 6 raise different exception types, for reading and for setting
            // alike.
            Assert.Throws<Zu_kleiner_Index_für_Playlist_Exception>(() => playlist.Get_Eintrag(-1));
            Assert.Throws<Zu_hoher_Index_für_Playlist_Exception>(() => playlist.Get_Eintrag(7));
            Assert.Throws<Zu_kleiner_Index_für_Playlist_Exception>(() => playlist.Set_Adresse(-1, "x"));
            Assert.Throws<Zu_hoher_Index_für_Playlist_Exception>(() => playlist.Set_Beschreibung(7, "x"));
        }

        [Fact]
        public void Anhängen_zählt_mit_und_ein_achter_Eintrag_ist_zu_viel()
        {
            Playlist.Playlist playlist = new Playlist.Playlist("Test");

            for (int i = 0; i < 7; i++)
            {
                // Writing at index Anzahl_Einträge appends, so each call raises the count by one,
                // from 1 up to 7.
                playlist.Set_Eintrag(playlist.Anzahl_Einträge, new Eintrag("http://" + i + ".example/"));
                Assert.Equal(i + 1, playlist.Anzahl_Einträge);
            }

            Assert.Equal("http://6.example/", playlist.Get_Eintrag(6).Adresse);
            // At seven entries the next append uses index 7, yet it is rejected as too many
            // entries rather than as a too high index.
            Assert.Throws<Zu_viele_Einträge_Exception>(() => playlist.Set_Eintrag(playlist.Anzahl_Einträge, new Eintrag()));
        }
    }
}
