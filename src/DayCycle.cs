public enum DayCycle {
	DAY, // A game starts in the day
	NIGHT
}
