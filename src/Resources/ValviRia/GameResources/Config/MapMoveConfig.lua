-- MapMoveConfig: bounds of the map camera along x and its glide speed, by ID.
return {
    [1] = { ID = 1, mapLeft = -10, mapRight = 10, cameraSpeed = 5 },
}
