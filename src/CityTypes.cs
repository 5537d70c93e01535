// The options that RandomCityGenerator cycles through.

public enum CityEnvironmentTypes { Ground, OuterSpace }

public enum CityColorTypes { Normal, Blue, Red, Dark, Yellow, White, Gray, Green }

public enum LayoutGridSizeTypes { Small_4x4, Medium_8x8, Large_12x12, Huge_16x16 }

public enum SizeTypes { Small, Medium, Large }
