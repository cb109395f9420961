global using surface = bririlin.unity.surface;
