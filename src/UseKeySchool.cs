public class UseKeySchool : UseKey {
}
