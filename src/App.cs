/*
 * The build's version, which every server request carries.
 */
public class App {
    public static int buildVersion = 100;
}
