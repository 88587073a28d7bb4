public static class Statisctic
{
    //Carried from level to level
    public static int weapon = 4;
    public static int weaponLevel = 1;
    public static int enemiesKilled;

    //New game
    public static void NullPlayerStats()
    {
        weapon = 4;
        weaponLevel = 1;
        enemiesKilled = 0;
        Manager.NullPoints();
    }
}
